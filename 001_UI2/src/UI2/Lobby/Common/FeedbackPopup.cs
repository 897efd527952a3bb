/*
 * Runs a feedback form. The counter shows the typed length against 500, Yes sends the text as an
 * OnFeedbackSubmit event and notifies RateAppManager, No raises OnCanceled, and either button
 * destroys the popup.
 */
using Common.Types;
using Net.WWW.Model;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Common
{
    public class FeedbackPopup : MonoBehaviour
    {
        [SerializeField] private InputField _inputField;
        [SerializeField] private Text _limitText;
        [SerializeField] private UIButton _noButton;
        [SerializeField] private UIButton _yesButton;

        public event Action OnCanceled;

        private void Awake()
        {
            _inputField.onValueChanged.AddListener(InputValueChanged);

            _noButton.onClick.AddListener(() =>
            {
                OnCanceled?.Invoke();
                Destroy(gameObject);
            });

            // Submitting does not raise OnCanceled; listeners hear about a cancel only through the
            // No button.
            _yesButton.onClick.AddListener(() =>
            {
                Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnFeedbackSubmit, new Events.OnFeedbackSubmitParam(_inputField.text));
                RateAppManager.OnFeedbackSubmit();
                Destroy(gameObject);
            });
        }

        private void InputValueChanged(string str)
        {
            // For example, 42 typed characters show 42/500.
            _limitText.text = string.Format("{0}/500", str.Length);
        }
    }
}
