/*
 * Drives the tutorial's on-screen prompts through one lazily created instance, whose prefab is
 * loaded from a bundle on first use. Callers show and hide each element with paired On... methods.
 * Most show methods set the text and activate a Text object; the ones given a world position first
 * move the element to that point's screen position on the main camera. The npc and direction
 * messages run as coroutines that attach a temporary click listener. The damage gauge runs a
 * one-second fill animation and reports its end through a WaitForTask, keeping its coroutine
 * handle so ForceHideMonsterDeadGauge can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UI2.InGame.View;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utility;

namespace UI2.Tutorial
{
    /// <summary>
    /// The arena tutorial's messages: npc and direction messages that stay until touched, speech
    /// bubbles over summoners and monsters, the pop message, the revive popup, the pick and skill
    /// pointers and the monster-dead damage gauge. A bubble placed at a world position is put on
    /// that position's screen point.
    /// </summary>
    public class TutorialMessage : MonoBehaviour
    {
        [SerializeField] private Text _npcMessage;
        [SerializeField] private Button _npcMessageNext;
        [SerializeField] private Text _directionMessage;
        [SerializeField] private Button _directionMessageClose;
        [SerializeField] private Text _mySummonerBubble;
        [SerializeField] private Text _enemySummonerBubble;
        [SerializeField] private Text _monsterBubble;
        [SerializeField] private Text _pickShotBubble;
        [SerializeField] private Text _popMessage;
        [SerializeField] private Text _ourRevivePopup;
        [SerializeField] private Text _enemyRevivePopup;
        [SerializeField] private GameObject _pickMonsterHand;
        [SerializeField] private List<GameObject> _selectSkillHands = new List<GameObject>();
        [SerializeField] private GameObject _monsterDeadGauge;
        [SerializeField] private Image _monsterDeadGaugeFill;
        [SerializeField] private Text _monsterDeadDamage;
        [SerializeField] private SkillList _skillList;

        /// <summary>
        /// Handle of the latest gauge coroutine. Each OnMonsterDeadDamage call replaces it, so
        /// ForceHideMonsterDeadGauge stops only the most recent fall.
        /// </summary>
        private YieldInstruction _gaugeRoutine;

        private static TutorialMessage _instance;

        public static TutorialMessage Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed instance as null, so a
                // fresh copy is loaded from the bundle after the old one is destroyed.
                if (_instance == null)
                {
                    var obj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:TutorialMessage"));
                    _instance = obj.GetComponent<TutorialMessage>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The message stays until it is touched or time real seconds pass.
        /// </summary>
        public YieldInstruction OnShowNpcMessage(string message, float time)
        {
            return CoroutineManager.StartCoroutine(ShowUntilTouched(_npcMessage, _npcMessageNext, message, time));
        }

        public YieldInstruction OnShowDirectionMessage(string message)
        {
            // Adding float.MaxValue to the current time rounds back to float.MaxValue, so the time
            // limit is never reached and only the close button ends this message.
            return CoroutineManager.StartCoroutine(ShowUntilTouched(_directionMessage, _directionMessageClose, message, float.MaxValue));
        }

        private IEnumerator ShowUntilTouched(Text field, Button button, string message, float time)
        {
            var touched = false;
            // The lambda captures this call's own flag, so overlapping calls do not share it. The
            // delegate is kept in a variable so the same one can be removed after the wait.
            UnityAction onTouch = () => touched = true;
            button.onClick.AddListener(onTouch);

            field.text = message;
            field.gameObject.SetActive(true);

            var endTime = Time.unscaledTime + time;
            // The predicate stays true while the message is untouched and endTime has not passed.
            // For example, time 5 at unscaledTime 10 gives endTime 15.
            yield return new Utility.WaitUntil(() => !touched && Time.unscaledTime < endTime);

            // Removing the listener after the wait keeps later clicks on the shared button from
            // reaching this finished routine.
            button.onClick.RemoveListener(onTouch);
            field.gameObject.SetActive(false);
        }

        public void OnShowSummonerSpeechBubbleMessage(bool isOurTeam, string message)
        {
            // Only the chosen team's bubble is shown; the other team's bubble keeps whatever state
            // it had.
            Show(isOurTeam ? _mySummonerBubble : _enemySummonerBubble, message);
        }

        public void OnShowMonsterSpeechBubbleMessage(Vector3 position, string message)
        {
            Show(_monsterBubble, message, position);
        }

        public void OnShowPickShotSpeechBubble(Vector3 position, string message)
        {
            Show(_pickShotBubble, message, position);
        }

        public void OnHideSpeechBubbleMessage()
        {
            // Hides all four bubbles whichever were shown. The pop message and the revive popups
            // have their own hide methods.
            _mySummonerBubble.gameObject.SetActive(false);
            _enemySummonerBubble.gameObject.SetActive(false);
            _monsterBubble.gameObject.SetActive(false);
            _pickShotBubble.gameObject.SetActive(false);
        }

        public void OnShowPopMessage(Vector3 position, string message)
        {
            Show(_popMessage, message, position);
        }

        public void OnHidePopMessage()
        {
            _popMessage.gameObject.SetActive(false);
        }

        public void OnShowRevivePopup(bool isOurTeam, string message)
        {
            Show(isOurTeam ? _ourRevivePopup : _enemyRevivePopup, message);
        }

        public void OnHideRevivePopup()
        {
            _ourRevivePopup.gameObject.SetActive(false);
            _enemyRevivePopup.gameObject.SetActive(false);
        }

        public void OnShowPickMonster(Vector3 position)
        {
            // Uses the same world-to-screen placement as the positioned bubbles, through
            // Camera.main.
            _pickMonsterHand.transform.position = Camera.main.WorldToScreenPoint(position);
            _pickMonsterHand.SetActive(true);
        }

        public void OnHidePickMonster()
        {
            _pickMonsterHand.SetActive(false);
        }

        public void OnShowSelectSkill(int index)
        {
            // Activates only the hand at index and deactivates the rest. With three hands, index 1
            // shows only the second; an index outside 0..Count-1, such as -1, hides them all.
            for (int i = 0; i < _selectSkillHands.Count; i++)
            {
                _selectSkillHands[i].SetActive(i == index);
            }
        }

        public void OnHideSelectSkill()
        {
            _selectSkillHands.ForEach(hand => hand.SetActive(false));
        }

        public void OnShowHideSummonerSkill(bool isShow)
        {
            _skillList.OnShowHideSummonrSkillFromTutorialMessage(isShow);
        }

        /// <summary>
        /// The gauge falls from the hp before the damage to the current hp in one real second; the
        /// task ends when it has fallen.
        /// </summary>
        public WaitForTask OnMonsterDeadDamage(int maxHp, int currentHp, int damage, bool showDamage)
        {
            // The task is returned at once; FallGauge marks it ended after the one-second fall.
            var task = new WaitForTask();

            _monsterDeadGauge.SetActive(true);
            _monsterDeadDamage.gameObject.SetActive(showDamage);
            // The damage is shown negated, so 30 reads as "-30". The text is set even when
            // showDamage keeps it hidden.
            _monsterDeadDamage.text = (-damage).ToString();
            // The fill starts at the hp before the hit and ends at the current hp, both as
            // fractions of maxHp, which must be non-zero. For example, maxHp 200, currentHp 50 and
            // damage 30 fall from 0.4 to 0.25.
            _gaugeRoutine = CoroutineManager.StartCoroutine(FallGauge(task, (float)(currentHp + damage) / maxHp, (float)currentHp / maxHp));

            return task;
        }

        private IEnumerator FallGauge(WaitForTask task, float from, float to)
        {
            var startTime = Time.unscaledTime;
            while (Time.unscaledTime - startTime < 1.0f)
            {
                // Elapsed seconds serve directly as the 0..1 progress because the fall lasts one
                // second. At 0.5 s the example above shows 0.325.
                _monsterDeadGaugeFill.fillAmount = from + (to - from) * (Time.unscaledTime - startTime);
                yield return null;
            }

            // The loop exits on the first frame past one second without drawing the end value, so
            // it is set exactly here before the task ends. The gauge object stays shown.
            _monsterDeadGaugeFill.fillAmount = to;
            task.IsEnd = true;
        }

        public void ForceHideMonsterDeadGauge()
        {
            CoroutineManager.StopCoroutine(_gaugeRoutine);
            // This is the only place the gauge object is deactivated; FallGauge leaves it visible.
            _monsterDeadGauge.SetActive(false);
        }

        private void Show(Text field, string message)
        {
            field.text = message;
            field.gameObject.SetActive(true);
        }

        private void Show(Text field, string message, Vector3 position)
        {
            // The position is set before the text and activation, so the element first appears
            // already at the screen point of the world position.
            field.transform.position = Camera.main.WorldToScreenPoint(position);
            Show(field, message);
        }
    }
}
