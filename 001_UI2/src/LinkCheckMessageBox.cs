/*
 * Shows a popup that asks the user to type a given key before confirming; OnShow supplies the
 * title, message and key after the popup is created. The OK, close and blank-area buttons each
 * raise the matching UnityEvent, OnOk or OnCancel, and then destroy the popup's GameObject. While
 * the user types, _disableButton stays active until the input matches the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkCheckMessageBox : PopupController
{
    [SerializeField]
    private Button _okButton;
    [SerializeField]
    private Button _closeButton;
    [SerializeField]
    private InputField _inputField;
    [SerializeField]
    private Text _messageField;
    [SerializeField]
    private Text _titleField;
    [SerializeField]
    private Button _blankButton;
    [SerializeField]
    private GameObject _disableButton;

    private string _key;

    public OnOkEvent OnOk = new OnOkEvent();
    public OnCancelEvent OnCancel = new OnCancelEvent();

    private void Start()
    {
        this._closeButton.onClick.AddListener(this.CancelButtonClick);
        this._blankButton.onClick.AddListener(this.CancelButtonClick);
        this._okButton.onClick.AddListener(this.OkButtonClick);
    }

    public void OnShow(string title, string message, string key)
    {
        this._messageField.text = message;
        this._titleField.text = title;
        this._inputField.placeholder.GetComponent<Text>().text = key;
        this._inputField.onValueChanged.AddListener(this.OnValueChangeText);
        this._key = key;
    }

    private void OnClose()
    {
        Destroy(this.gameObject);
    }

    private void CancelButtonClick()
    {
        this.OnCancel.Invoke();
        this.OnClose();
    }

    private void OkButtonClick()
    {
        this.OnOk.Invoke();
        this.OnClose();
    }

    private void OnValueChangeText(string str)
    {
        // The comparison is exact and case-sensitive: with key "abc", typing "ab" keeps the object
        // active and typing "abc" hides it.
        this._disableButton.SetActive(str != this._key);
    }

    public class OnOkEvent : UnityEngine.Events.UnityEvent
    {
    }

    public class OnCancelEvent : UnityEngine.Events.UnityEvent
    {
    }
}
