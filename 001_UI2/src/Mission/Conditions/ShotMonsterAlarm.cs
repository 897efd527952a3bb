/*
 * Shows the shot-drag hint on the player's turns when no shot has been made after a delay.
 * OnChangeTurn skips the player's first DelayTurn turns. On each later own turn it resets _shot
 * and starts DelayShow, which waits DelayTime and shows the hint only if no shot happened in the
 * meantime. An input press hides the hint, a release without a shot shows it again, and a shot
 * hides it and sets _shot. Release hides the hint and stops the pending coroutine.
 */
using System.Collections.Generic;
using Events;
using UnityEngine;
using Utility;
using Common.StaticInfo;

namespace Mission.Conditions
{
    public class ShotMonsterAlarm : AbstractCondition
    {
        private bool _tutorialUI;
        /// <summary>
        /// True once a shot has been seen in the current own turn. It is reset at each own turn
        /// change that passes the DelayTurn check.
        /// </summary>
        bool _shot;
        public int DelayTurn { get; private set; }
        public float DelayTime { get; private set; }
        YieldInstruction _delayShowRoutine;

        public ShotMonsterAlarm()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            // The GetRetry param holds the number of own turns to skip. Its Value must parse as an
            // integer, and without the param DelayTurn stays 0.
            var delayTurn = param.Find(p => p.Type == Common.Types.ConditionParamType.GetRetry);

            if (null != delayTurn)
            {
                DelayTurn = int.Parse(delayTurn.Value);

            }

            var delayTime = param.Find(p => p.Type == Common.Types.ConditionParamType.GetTime);
            if(null != delayTime)
            {
                // The invariant culture makes "1.5" parse the same on every device locale. Without
                // a GetTime param the delay is 1.2 seconds.
                DelayTime = float.Parse(delayTime.Value, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                DelayTime = 1.2f;
            }

            var reference = param.Find(p => p.Type == Common.Types.ConditionParamType.GetOption);
            // Any GetOption param, whatever its value, sends OnTutorialJoystick once here.
            if (null != reference)
            {
                _tutorialUI = true;
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnTutorialJoystick, new EventParamType());
            }

            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            eventHandler.AddHandler(this, EventAttributeType.OnShot, OnShot);
            eventHandler.AddHandler(this, EventAttributeType.OnInputPress, OnInputPress);
            eventHandler.AddHandler(this, EventAttributeType.OnInputRelease, OnInputRelease);
        }

        public override void Release()
        {
            base.Release();
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnHideShotDragUI, new OnHideShotDragUIParam(true));

            CoroutineManager.StopCoroutine(_delayShowRoutine);
        }

        public void OnChangeTurn(EventParamType param)
        {
            var onChangeTurnParam = param as OnChangeTurnParam;
            if (DynamicInfo.MyInfo.Instance.Team != onChangeTurnParam.Team)
            {
                return;
            }

            // This is a post-decrement. With DelayTurn 2, the first own turn sees 2 (now 1) and
            // returns, and the second sees 1 (now 0) and returns. The third sees 0 and schedules
            // the hint; from then on the value goes negative and every own turn schedules it.
            if (DelayTurn-- > 0)
            {
                return;
            }
            _shot = false;
            _delayShowRoutine = CoroutineManager.StartCoroutine(DelayShow());
        }

        private System.Collections.IEnumerator DelayShow()
        {
            yield return new WaitForSeconds(DelayTime);
            if (false == _shot)
            {
                if (_tutorialUI)
                {
                    _tutorialUI = false;
                }

                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowShotDragUI, new OnShowShotDragUIParam(ArenaHelper.GetShotDraggablePosition(), Vector3.positiveInfinity, true));
            }
        }

        void OnShot(EventParamType param)
        {
            _shot = true;
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnHideShotDragUI, new OnHideShotDragUIParam(true));
        }
        void OnInputPress(EventParamType param)
        {
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnHideShotDragUI, new OnHideShotDragUIParam(true));
        }

        void OnInputRelease(EventParamType param)
        {
            var releaseParam = param as OnInputReleaseParam;
            // The hint comes back only if no shot was made this turn and this release did not fire
            // one.
            if (false == _shot && false == releaseParam.IsShot)
            {
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowShotDragUI, new OnShowShotDragUIParam(ArenaHelper.GetShotDraggablePosition(), Vector3.positiveInfinity, true));
            }
        }
    }


}
