/*
 * Drives the summoner HP gauge on top of ProgressBar: the main fill, a trailing delta bar that
 * eases down to it, a light-effect copy, the value text, rage mode, the stun indicator and a
 * rage-mode tooltip. Rage mode is defined as the main fill dropping below _rageModeRate, which
 * OnSetRageMode supplies. On damage the delta bar stays at the old fill. OnPlayDeltaMotion waits
 * _delayTime, hides the dead-HP effect and seeds _delta, and from then on Update moves the delta
 * bar down frame by frame.
 */
using UI2.Common;
using DynamicInfo;

namespace UI2.InGame.View
{
    using global::Common.StaticData.Mission;
    using global::Common.StaticInfo;
    using global::Common.Types;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using Utility;
    using Effect;

    public class SummonerGauge : ProgressBar
    {   
        [SerializeField] private Image      _lightEffectModeProgressBar;
        [SerializeField] private Text       _currentValue;
        [SerializeField] private GameObject _rageMode;
        [SerializeField] private Image      _progresBarDelta;
        [SerializeField] private Animator   _animator;
        [SerializeField] private Image      _deadHpEffect;
        [SerializeField] private GameObject _rageModeTooltip;
        [SerializeField] private ButtonController _rageModeButton;
        [SerializeField] private GameObject _stun;
        [SerializeField] private Text		_stunTextField;

        /// <summary>
        /// Fraction of the bar below which rage mode counts as active, compared against fillAmount
        /// in the range 0 to 1.
        /// </summary>
        private float _rageModeRate;
        /// <summary>
        /// Per-frame amount taken off the delta bar. Update uses it only while it is positive.
        /// </summary>
        private float _delta;
        private float _delayTime;
        /// <summary>
        /// Set by OnStageEnd, after which rage mode is no longer switched on.
        /// </summary>
        private bool _isStageEnd = false;
        public int Serial;

        void OnShowTooltip()
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.ToolTipActiveSfxPath);

            if (_rageModeTooltip != null)
            {
                var text = _rageModeTooltip.gameObject.transform.Find("Text").GetComponent<Text>();
                var textMsg = Localizing.Instance.GetValue("UI.Ingame.Tooltip.RageModeHP");

                // The rate is shown as a percentage (0.3 becomes 30), and literal "\n" sequences
                // in the localized text become real line breaks.
                text.text = string.Format(textMsg, _rageModeRate * 100, StaticInfoManager.Instance.MpInfo.RageModeAdditionalPoint).Replace("\\n", System.Environment.NewLine);

                _rageModeTooltip.gameObject.SetActive(true);
            }
        }

        void OnHideTooltip()
        {
            if (_rageModeTooltip != null)
                _rageModeTooltip.gameObject?.SetActive(false);
        }

        /// <summary>
        /// 턴제 배틀 게이지 동작 체크
        /// </summary>
        public void OnStageEnd()
        {
            _isStageEnd = true;
        }

        /// <summary>
        /// 레이지 모드 HP 셋
        /// </summary>
        public void OnSetRageMode(float rageModeRate)
        {
            // This must run before the gauge value changes, because OnSetValue compares against
            // this rate.
            _rageModeRate = rageModeRate;

            _rageModeButton.GetComponent<ButtonController>().OnLongTouch.AddListener(OnShowTooltip);
            _rageModeButton.GetComponent<ButtonController>().OnButtonUp.AddListener(OnHideTooltip);
        }

        /// <summary>
        /// 셋팅
        /// </summary>
        public void OnSetValue(int value, int maxValue)
        {
            this.OnChangeValue(value, maxValue);
            if (this._stunTextField != null)
                this._stunTextField.text = string.Format(Localizing.Instance.GetValue("UI.InGame.SturnInfo"), Mathf.Abs(StaticInfoManager.Instance.DamageInfo.AdditionalEffectWhenDead.DamageRate) + 1);
            if (this._currentValue != null)
                this._currentValue.text = Value.ToString();
        }

        /// <summary>
        /// 낙하 몬스터 맞음
        /// </summary>
        public void OnSetValue(int value, int maxValue, bool isMonsterDeadHit)
        {
            if (Max != maxValue)
                SetMax(maxValue);

            // An unchanged value returns early, so it plays no hit animation.
            if (value == Value)
                return;

            bool plus = value > Value;
            OnChangeValue(value);

            // When HP rises, the delta bar jumps to the new fill at once. When HP falls, it stays
            // at the old level until OnPlayDeltaMotion starts the catch-up.
            if (plus)
                _progresBarDelta.fillAmount = _progressBar.fillAmount;

            // This branch only switches the rage mode object on; a fill at or above the rate
            // leaves it as it was.
            if(_progressBar.fillAmount < _rageModeRate)
            {
                bool isActive = true;

                if (MyInfo.Instance.IsSingleMission)
                {
                     var info = (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId];
                     if (info.RageModeEnable == false)
                        isActive = false;
                }

                if(_isStageEnd)
                    isActive = false;

                _rageMode.SetActive(isActive);    
            }

            _lightEffectModeProgressBar.fillAmount = _progressBar.fillAmount;
            _currentValue.text = Value.ToString();

            if (_animator == null)
                return;

            _animator.Play("SummonerGauge_Hit");            
        }

        /// <summary>
        /// 레이지 모드 체크
        /// </summary>
        public bool IsRageMode() 
        {
            return _progressBar.fillAmount < _rageModeRate;
        }

        /// <summary>
        /// 순간 데미지..._deadHpEffect
        /// </summary>
        public void OnPlayDeltaMotion()
        {
            // An inactive gauge skips the motion, and its delta bar stays where it is.
            if(!gameObject.activeSelf)
				return;

            CoroutineManager.StartCoroutine(OnShowOut());			
        }

        private void Update()
        {
            // Each frame the delta bar loses _delta, and _delta is then reset to 9.8% of the
            // remaining gap. With the delta bar at 0.8 and the fill at 0.5, the bar drops to about
            // 0.771 and _delta becomes about 0.0265. Once the step falls under 0.0000005, the bar
            // snaps to the fill.
            if(_delta > 0)
            {
                if(_delta < 0.0000005f)
                {
                    _delta = 0;
                    _progresBarDelta.fillAmount = _progressBar.fillAmount;
                }
                else
                {
                    _progresBarDelta.fillAmount -= _delta;
                    _delta = (_progresBarDelta.fillAmount - _progressBar.fillAmount) * 0.098f;
                }
            }
        }

        public void OnSetStun(int turn)
        {
            // Any non-zero turn count shows the stun indicator.
            _stun.gameObject.SetActive(turn != 0);
        }

        IEnumerator OnShowOut()
        {
            yield return new WaitForSeconds(_delayTime);
            _deadHpEffect.gameObject.SetActive(false);

            // Seeds the first step of the catch-up in Update, at 9.8% of the gap between the delta
            // bar and the main fill.
            _delta = (_progresBarDelta.fillAmount - _progressBar.fillAmount) * 0.098f;
        }
    }
}
