/*
 * Shows the shot-drag hint once, DelayTime seconds after Start begins, unless a shot has already
 * happened. After that, an input press hides the hint, and a release that neither follows a shot
 * nor fires one shows it again. A shot hides the hint and sets _shot, and Release hides it when
 * the condition is torn down. Unlike ShotMonsterAlarm, the delayed show runs once from Start and
 * not on each turn change.
 */
using System.Collections.Generic;
using Events;
using UnityEngine;
using Utility;

namespace Mission.Conditions
{
    public class ShotMonsterAlarmDelay : AbstractCondition, IStartableCondition
    {
        public float DelayTime { get; private set; }
        /// <summary>
        /// Never reset, so after the first shot neither Start nor OnInputRelease shows the hint
        /// again.
        /// </summary>
        bool _shot = false;
        public ShotMonsterAlarmDelay()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            
            DelayTime = ParamParser.GetFloat(param, Common.Types.ConditionParamType.GetTime);
            eventHandler.AddHandler(this, EventAttributeType.OnShot, OnShot);
            eventHandler.AddHandler(this, EventAttributeType.OnInputPress, OnInputPress);
            eventHandler.AddHandler(this, EventAttributeType.OnInputRelease, OnInputRelease);
        }

        public System.Collections.IEnumerator Start()
        {
            yield return new WaitForSeconds(DelayTime);
            // Checked once, after the wait; a shot made during the wait stops the hint from
            // appearing.
            if(false == _shot)
            {
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowShotDragUI, new OnShowShotDragUIParam(ArenaHelper.GetShotDraggablePosition(), Vector3.positiveInfinity, true));
            }
        }

        public override void Release()
        {
            base.Release();
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnHideShotDragUI, new OnHideShotDragUIParam(true));
        }

        public void OnShot(EventParamType param)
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
            if(false == _shot && false == releaseParam.IsShot)
            {
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowShotDragUI, new OnShowShotDragUIParam(ArenaHelper.GetShotDraggablePosition(), Vector3.positiveInfinity, true));
            }
        }
    }
}
