using System.Collections;
using System.Collections.Generic;
using Common.Locale;
using Mission.Conditions;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Mission
{
    /// <summary>
    /// The arena's mission panel: the current step's description with its turn limit, a mission
    /// message, and the retry, next and reset banners, each shown for two seconds.
    /// </summary>
    public class MissionStateMessage : MonoBehaviour
    {
        public enum StateType
        {
            Retry,
            Next,
            Reset,
        }

        [SerializeField] private GameObject _stepMessage;
        [SerializeField] private Text _stepDescription;
        [SerializeField] private Text _turnCount;
        [SerializeField] private GameObject _message;
        [SerializeField] private Text _messageTitle;
        [SerializeField] private Text _messageText;
        [SerializeField] private Text _stateMessage;

        private YieldInstruction _stateRoutine;

        private static MissionStateMessage _instance;

        public static MissionStateMessage Instance
        {
            get
            {
                if (_instance == null)
                {
                    var obj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionStateMessage"));
                    _instance = obj.GetComponent<MissionStateMessage>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The count is the retry count for Retry and Reset; Next shows it as the tries the cleared
        /// step took.
        /// </summary>
        public void OnShowStateMessage(StateType type, int count)
        {
            CoroutineManager.StopCoroutine(_stateRoutine);
            _stateRoutine = CoroutineManager.StartCoroutine(ShowState(
                string.Format(Localizing.Instance.GetValue("UI.InGame.MissionInfo.State." + type), count)));
        }

        private IEnumerator ShowState(string message)
        {
            _stateMessage.text = message;
            _stateMessage.gameObject.SetActive(true);
            yield return new WaitForSeconds(2f);
            _stateMessage.gameObject.SetActive(false);
        }

        /// <summary>
        /// A step that is shown again keeps the panel as it is and only refreshes its texts.
        /// </summary>
        public void OnSetStepMessage(LocaleType description, List<AbstractCondition> conditions, bool isRepeat)
        {
            _stepDescription.text = description.GetValue();

            var turnLimit = conditions.Find(c => c is ClearInNTurnOrReset) as ClearInNTurnOrReset;
            _turnCount.gameObject.SetActive(turnLimit != null);
            if (turnLimit != null)
            {
                _turnCount.text = turnLimit.TurnCount.ToString();
            }

            if (!isRepeat)
            {
                _stepMessage.SetActive(false);
            }
            _stepMessage.SetActive(true);
        }

        public void HideStepMessage()
        {
            _stepMessage.SetActive(false);
        }

        public void OnSetMessage(string title, string message)
        {
            _messageTitle.text = title;
            _messageText.text = message;
            _message.SetActive(true);
        }

        public void OnClose()
        {
            CoroutineManager.StopCoroutine(_stateRoutine);
            Destroy(gameObject);
        }
    }
}
