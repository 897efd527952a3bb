// Stands in for the Unity engine's UI: a text input field.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string _text = string.Empty;

        public Graphic placeholder { get; set; }

        /// <summary>
        /// 0 means no limit.
        /// </summary>
        public int characterLimit { get; set; }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get { return _text; }
            set
            {
                string newText = value ?? string.Empty;
                if (characterLimit > 0 && newText.Length > characterLimit)
                {
                    newText = newText.Substring(0, characterLimit);
                }
                if (_text == newText)
                {
                    return;
                }
                _text = newText;
                onValueChanged.Invoke(_text);
            }
        }

        /// <summary>
        /// Selects at once with no active or interactable check. Unity activates only an active,
        /// interactable field, and does so on its next update.
        /// </summary>
        public void ActivateInputField()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }
}
