using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.Common
{
    /// <summary>
    /// A tip bubble: OnShow sets its text and shows it; a tap on its close area hides it and
    /// raises OnHide.
    /// </summary>
    public class TipMessage : MonoBehaviour
    {
        [SerializeField]
        private Text _messageField;

        [SerializeField]
        private Button _closeButton;

        public UnityEvent OnHide = new UnityEvent();

        private void Awake()
        {
            _closeButton.onClick.AddListener(Hide);
        }

        public void OnShow(string message)
        {
            _messageField.text = message;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            OnHide.Invoke();
        }
    }
}
