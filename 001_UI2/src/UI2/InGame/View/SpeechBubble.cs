/*
 * Shows queued messages in a speech bubble one at a time, each for 1.2 seconds, and hides the
 * bubble once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    public class SpeechBubble : MonoBehaviour
    {
        [SerializeField] private Text  _text = default;
        [SerializeField] private Image _background = default;

        private YieldInstruction _coroutine;
        private RectTransform    _backgroundRT = default;

        private float _heightPadding = 70f;

        private List<string> _messages = new List<string>();

        private void Awake()
        {
            _backgroundRT = _background == null
                                ? null
                                : _background.gameObject.GetComponent<RectTransform>();
        }

        public void OnSet(string message)
        {
            gameObject.SetActive(true);
            _messages.Add(message);

            // Only one display coroutine runs at a time, and a message arriving while one is
            // showing waits in the list.
            if (_coroutine == null)
                _coroutine = CoroutineManager.StartCoroutine(OnShowOut(message));
        }

        private IEnumerator OnShowOut(string message)
        {
            _text.text = message;
            yield return new WaitForSeconds(1.2f);
            // The shown message is always the head of the list, so removing its first match
            // removes that entry even when duplicates are queued. The next head is then shown, or
            // the bubble is hidden.
            _messages.Remove(message);
            _coroutine = null;

            if (_messages.Count == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                _coroutine = CoroutineManager.StartCoroutine(OnShowOut(_messages[0]));
            }
        }
    }
}
