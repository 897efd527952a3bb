/*
 * Shows a popup with a title, a message and any number of cloned action buttons, then destroys
 * itself when dismissed. Callers get a fresh copy from Instance, add buttons, then call Open. Each
 * copy registers its Close with the back-button controller when created and unregisters it when it
 * is destroyed. There are two ways to dismiss it: an action button runs its callback through
 * Action, while the close button and the back-button callback go through Close, and only Close
 * invokes OnCloseButtonClick.
 */
using global::Common.StaticInfo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
    public class MessageBox : PopupController
    {
        [SerializeField]
        public Text _textField = null;
        [SerializeField]
        public Text _titleField = null;
        [SerializeField]
        GridLayoutGroup _grid = null;
        [SerializeField]
        Button _buttonElement = null;
        [SerializeField]
        Button _closeButton = null;

        List<Button> _buttons = new List<Button>();

        public Action OnCloseButtonClick = null;

        /// <summary>
        /// Each read instantiates a new popup from the bundle prefab, so two reads give two
        /// separate popups; keep the result in a local rather than reading Instance again.
        /// </summary>
        public static MessageBox Instance
        {
            get
            {
                var Object = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/common:MessageBox"));
                var messageBox = Object.GetComponent<MessageBox>();
                GameManager.Instance.BackButtonController.OnAddBack(messageBox.Close);

                return messageBox;
            }
        }

        public Button CloseButton
        {
            get
            {
                return _closeButton;
            }
        }

        public void Open(string title, string message)
        {
            if (StaticInfoManager.Instance.SoundInfo != null)
            {
                Effect.EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CommonPopupShowSfxPath);
            }

            gameObject.SetActive(true);
            // Escaped backslash-n sequences in both texts become real line breaks, matching
            // Localizing.GetValue.
            _textField.text = message.Replace("\\n", Environment.NewLine);
            _titleField.text = title.Replace("\\n", Environment.NewLine);

            _closeButton.onClick.AddListener(() => {
                Close();
            });
        }

        public Button AddButton(string text, Action action = null, UIButton.ColorType colorType = UIButton.ColorType.Blue)
        {
            // Clones the hidden template button. The clone must have children named "Text" and
            // "Background", otherwise Find returns null and the GetComponent calls that follow
            // throw.
            var buttonObject = Instantiate(_buttonElement.gameObject);
            var _button = buttonObject.GetComponent<Button>();
            var buttonText = buttonObject.transform.Find("Text").GetComponent<Text>();
            var background = buttonObject.transform.Find("Background").GetComponent<Image>();

            buttonText.text = text;
            buttonObject.SetActive(true);

            buttonObject.transform.SetParent(_grid.transform);
            buttonObject.transform.localPosition = Vector3.one;
            buttonObject.transform.localScale = Vector3.one;

            _button.onClick.AddListener(() => {
                Action(_button, action);
            });

            background.color = UIButton.GetUIButtonColor(colorType);

            _buttons.Add(_button);

            return _button;
        }

        /// <summary>
        /// Runs the caller's action first, so the popup still exists while that action executes;
        /// OnCloseButtonClick is not raised on this path.
        /// </summary>
        public void Action(Button data, Action action)
        {
            if (action != null)
            {
                action();
            }

            data.onClick.RemoveAllListeners();

            if (StaticInfoManager.Instance.SoundInfo != null)
            {
                Effect.EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CommonPopupHideSfxPath);
            }
            if (GameManager.Instance != null)
            {
                GameManager.Instance.BackButtonController.OnRemoveBack(Close);
            }

            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }

        public void Close()
        {
            if (OnCloseButtonClick != null)
            {
                OnCloseButtonClick();
            }

            if (StaticInfoManager.Instance.SoundInfo != null)
            {
                Effect.EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CommonPopupHideSfxPath);
            }

            if (GameManager.Instance != null)
            {
                // Removes the same method that Instance registered; delegate equality compares
                // target and method, so the bound Close is matched.
                GameManager.Instance.BackButtonController?.OnRemoveBack(Close);
            }

            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }
    }
}
