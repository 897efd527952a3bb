/*
 * Shows short in-game banners (turn changes, rage mode, time over, errors, damage rate, countdown,
 * skipped turns) and hides each one after a fixed delay. Each public method sets any text or
 * sprite, usually plays a UI sound, and starts OnShowOut on the shared CoroutineManager. OnShowOut
 * switches the object on, waits, then switches it off. Start hides every banner that is assigned
 * and caches the error text, so OnShowErrorMessage and OnDeadMonsterSystemMessage depend on Start
 * having run. Only the countdown message keeps a handle to its coroutine and cancels it when it is
 * shown again.
 */
using UI2.Common;
using DynamicInfo;

namespace UI2.InGame.View
{
    using global::Common.StaticInfo;
    using DG.Tweening;
    using Effect;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;
    using Utility;

    public class StateMessage : MonoBehaviour
    {
        [SerializeField] private Image         _myTurn;
        [SerializeField] private Image         _enemyTurn;
        [SerializeField] private Image         _rangeMode;
        [SerializeField] private GameObject    _timeOver;
        [SerializeField] private Image         _timeOverEnemy;
        [SerializeField] private GameObject    _errorMessage;
        [SerializeField] private GameObject    _timeMessage;
        [SerializeField] private GameObject    _damageRateMessage;
        [SerializeField] private Text          _skipTurnMessage;
        /// <summary>
        /// Looked up once in Start from the child named "Text" under the error message object.
        /// </summary>
        private                  Text          _errorMessageText;
        /// <summary>
        /// Holds the running countdown coroutine so that a newer countdown can stop it.
        /// </summary>
        private                  YieldInstruction _timerCorutine;
        private LoadAllSprite                  _loadAllSprite = new LoadAllSprite();

        private void Start()
        {
            if(null != _myTurn)         _myTurn.gameObject.SetActive(false);
            if(null != _enemyTurn)      _enemyTurn.gameObject.SetActive(false);
            if(null != _rangeMode)      _rangeMode.gameObject.SetActive(false);
            if(null != _errorMessage)   _errorMessage.gameObject.SetActive(false);
            if(null != _timeOver)       _timeOver.gameObject.SetActive(false);
            
            if(null != _timeMessage)    _timeMessage.gameObject.SetActive(false);
            if(null != _damageRateMessage) _damageRateMessage.gameObject.SetActive(false);
            if(null != _skipTurnMessage)_skipTurnMessage.gameObject.SetActive(false);
            if(null != _timeOverEnemy)  _timeOverEnemy.gameObject.SetActive(false);

            // Unlike the lines above, this has no null check, so _errorMessage must be assigned.
            _errorMessageText = _errorMessage.transform.Find("Text").GetComponent<Text>();
        }

        /// <summary>
        /// 아군 턴
        /// </summary>
        public void OnShowMyTurn()
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.MyTurnSfxPath);

            CoroutineManager.StartCoroutine(OnShowOut(_myTurn.gameObject));
        }

        /// <summary>
        /// 적군 턴
        /// </summary>
        public void OnShowEnemyTurn()
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.EnemyTurnSfxPath);

            CoroutineManager.StartCoroutine(OnShowOut(_enemyTurn.gameObject));
        }

        /// <summary>
        /// 레이지 모드 온
        /// </summary>
        public void OnShowRageMode()
        {
            // In single missions, the selected mission's info is cast to ArenaMissionInfo, and the
            // banner is skipped when that mission disables rage mode.
            if (MyInfo.Instance.IsSingleMission)
            {
                var info = (global::Common.StaticData.Mission.ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId];
                if (info.RageModeEnable == false)
                    return;
            }

            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.RageModePopupSfxPath);

            CoroutineManager.StartCoroutine(OnShowOut(_rangeMode.gameObject));
        }

        /// <summary>
        /// 시간 초과
        /// </summary>
        public void OnShowTimeOver()
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.TimeOverSfxPath);

            // The time-over banners stay up for 1 second instead of the default 1.2.
            CoroutineManager.StartCoroutine(OnShowOut(_timeOver.gameObject, 1.0f));
        }

        /// <summary>
        /// 적팀 시간 초과
        /// </summary>
        public void OnShowTimeOverEnemy()
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.TimeOverSfxPath);

            CoroutineManager.StartCoroutine(OnShowOut(_timeOverEnemy.gameObject, 1.0f));
        }

        /// <summary>
        /// 에러메시지
        /// </summary>
        public void OnShowErrorMessage(string message)
        {
            // The text is set before the banner is shown, so it already holds the new message when
            // the object becomes active.
            _errorMessageText.text = message;
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.SystemMessageSfxPath);

            CoroutineManager.StartCoroutine(OnShowOut(_errorMessage));
        }

        /// <summary>
        /// 데미지 배율 메시지
        /// </summary>
        /// <param name="rate"></param>
        public void OnShowDamageRateMessage(float rate)
        {
            // Both texts are looked up by child name on every call, so the children "EffectText"
            // and "Title" must exist.
            var effectText = _damageRateMessage.transform.Find("EffectText").GetComponent<Text>();
            var title      = _damageRateMessage.transform.Find("Title").GetComponent<Text>();

            // A positive rate shows the error title and the rate as a percentage (0.2 becomes 20).
            // Zero or a negative rate clears the title and shows the OK text instead. This banner
            // plays no sound and stays for 3 seconds.
            if (rate > 0)
            {
                title.text      = Localizing.Instance.InGame_StateMessage_DamageRateMessage_Error_Title.GetValue();
                effectText.text = string.Format(Localizing.Instance.InGame_StateMessage_DamageRateMessage_Effect.GetValue(), rate * 100);
            }
            else
            {
                title.text      = string.Empty;
                effectText.text = Localizing.Instance.InGame_StateMessage_DamageRateMessage_OK_Title.GetValue();
            }

            CoroutineManager.StartCoroutine(OnShowOut(_damageRateMessage, 3f));
        }

        /// <summary>
        /// 시간 3초전 메시지
        /// </summary>
        public void OnShowTimeMessage(int time)
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.TimeWarningSfxPath);

            // Stopping the previous run keeps its pending hide from switching the banner off
            // during the new countdown step.
            if (_timerCorutine != null)
            {
                CoroutineManager.StopCoroutine(_timerCorutine);
                _timerCorutine = null;
            }

            // The sprite name is built from the number, so time 3 selects "InGameAtlas_red_num3".
            _timeMessage.gameObject.transform.Find("NumImage").GetComponent<Image>().sprite = _loadAllSprite.GetUIAtlas("InGameAtlas_red_num" + time);
            _timerCorutine = CoroutineManager.StartCoroutine(OnShowOut(_timeMessage, 1f));
        }
        
        /// <summary>
        /// 턴 스킵 메시지
        /// </summary>
        public void OnShowSkipTurnMessage(bool isMyteam)
        {
            var text = Localizing.Instance.InGame_StateMessage_SkipTurn_Myteam.GetValue();
            // The own-team text is the default, and the enemy text replaces it only when isMyteam
            // is false.
            if (!isMyteam)
                text = Localizing.Instance.InGame_StateMessage_SkipTurn_Enemy.GetValue();

            _skipTurnMessage.text = text;

            CoroutineManager.StartCoroutine(OnShowOut(_skipTurnMessage.gameObject));
        }

        /// <summary>
        /// 몬스터 사망 메시지
        /// </summary>
        public void OnDeadMonsterSystemMessage(int turnCount)
        {
            // A count of zero shows nothing. Any other count is formatted into the localized text
            // and sent through the error message banner.
            if (turnCount == 0) return;
            this.OnShowErrorMessage(string.Format(Localizing.Instance.GetValue("UI.InGame.Message.DeadMonster"), turnCount));
        }

        /// <summary>
        /// The default display time is 1.2 seconds.
        /// </summary>
        IEnumerator OnShowOut(GameObject obj, float time = 1.2f)
        {
            obj.gameObject.SetActive(true);

            yield return new WaitForSeconds(time);

            obj.gameObject.SetActive(false);
        }
    }
}
