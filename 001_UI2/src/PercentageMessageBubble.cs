/*
 * Shows a message when the show button is clicked and hides it on the next left mouse press. If
 * the link button is the selected object at that moment, the localized URL opens first.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 확률형 관련 버튼
/// </summary>
public class PercentageMessageBubble : MonoBehaviour
{
    [SerializeField] private Button _showButton;
    [SerializeField] private Button _linkButton;
    [SerializeField] private GameObject _message;
    /// <summary>
    /// A localization key; the URL is looked up only when the link is opened.
    /// </summary>
    [SerializeField] private string _url;

    void Start()
    {
        _message.SetActive(false);
        _showButton.onClick.AddListener(() =>
        {
            _message.SetActive(true);
        });
    }

    void Update()
    {
        if (_message.activeSelf && UnityEngine.Input.GetMouseButton(0))
        {
            if(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == _linkButton.gameObject)
                Application.OpenURL(Localizing.Instance.GetValue(_url));
            _message.SetActive(false);
        }
    }
}
