using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// The page shown while waiting for an opponent; its cancel button raises Cancel.
    /// </summary>
    public class Matching : MonoBehaviour
    {
        [SerializeField] private Button _cancelButton;

        public UnityEvent Cancel = new UnityEvent();

        private void Awake()
        {
            _cancelButton.onClick.AddListener(() => Cancel.Invoke());
        }

        public void OnShow()
        {
            gameObject.SetActive(true);
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }
    }
}
