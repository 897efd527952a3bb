/*
 * Makes the player pick one of their own monsters. Init finds the monster with the configured id
 * on the player's team, shows a pick marker at it and holds the shared arrow minimum drag distance
 * at float.MaxValue. When that monster's serial becomes the current actor, the saved distance is
 * restored, the marker is hidden and the condition is cleared.
 */
using Common.StaticInfo;
using Effect;
using Events;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Mission.Conditions
{
    public class PickTargetMonster : AbstractCondition
    {
        int _targetSerial;
        /// <summary>
        /// Holds the value of the shared ArrowInfo.MinDragDistance from before Init overwrote it.
        /// It is written back only in OnSetCurrentTurnActor.
        /// </summary>
        float _originalMinDragDistance;
        public PickTargetMonster() { }

        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            var monsters = actorContainer.GetMonsters(Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Team);
            int targetId = ParamParser.GetInt(param, Common.Types.ConditionParamType.GetInt);
            var targets = monsters.Find(mon => mon.Id == targetId);
            if (null == targets)
            {
                Debug.LogError(string.Format("Target monster not found, Id : {0}", targetId));
                return;
            }

            _originalMinDragDistance = StaticInfoManager.Instance.ArrowInfo.MinDragDistance;
            // No finite drag length exceeds float.MaxValue, so the minimum cannot be met while the
            // pick is pending.
            StaticInfoManager.Instance.ArrowInfo.MinDragDistance = float.MaxValue;
            _targetSerial = targets.Serial;
            eventHandler.AddHandler(this, EventAttributeType.OnSetCurrentActor, OnSetCurrentTurnActor);
            UI2.Tutorial.TutorialMessage.Instance.OnShowPickMonster(targets.transform.position);
        }

        public void OnSetCurrentTurnActor(EventParamType param)
        {
            var setCurrentActor = param as Events.OnSetCurrentActorParam;
            // Making any other monster the current actor leaves the drag limit and the marker in
            // place.
            if(setCurrentActor.Serial != _targetSerial)
            {
                return;
            }

            StaticInfoManager.Instance.ArrowInfo.MinDragDistance = _originalMinDragDistance;
            UI2.Tutorial.TutorialMessage.Instance.OnHidePickMonster();
            OnClearCondition?.Invoke(this);
        }
    }
}
