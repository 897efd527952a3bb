/*
 * Toggles a message panel with its button, and hides the panel whenever the left mouse button is
 * held while the EventSystem's selected object is anything other than that button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InfoMessage : MonoBehaviour {

    [SerializeField] private GameObject _message;
    [SerializeField] private Button _button;

    void Start () {
        _button.onClick.AddListener(OnShow);
    }
	
    private void OnShow()
    {
        _message.SetActive(!_message.activeSelf);
    }

    private void Update()
    {
        if (_message.activeSelf && UnityEngine.Input.GetMouseButton(0) && EventSystem.current.currentSelectedGameObject != _button.gameObject)
        {
            _message.SetActive(false);
        }
    }
}
