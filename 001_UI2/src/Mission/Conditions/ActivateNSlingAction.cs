/*
 * Counts sling-action activations by actors on our team and clears the condition when the
 * configured count runs out. Init reads Count from the parameters and subscribes
 * OnSlingActionActivate to the mission event handler. Each event looks up the acting monster by
 * serial, skips it if unknown or not on our team, and decrements Count.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Events;
using UnityEngine;

namespace Mission.Conditions
{
    public class ActivateNSlingAction : AbstractCondition
    {
        /// <summary>
        /// Activations still needed. It starts from the Count parameter and drops by one per
        /// qualifying activation.
        /// </summary>
        public int Count { get; private set; }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            Count = ParamParser.GetInt(param, ConditionParamType.Count);
            eventHandler.AddHandler(this, EventAttributeType.OnSlingActionActivate, OnSlingActionActivate);
        }

        public void OnSlingActionActivate(EventParamType param)
        {
            OnSlingActionActivateParam converted = param as OnSlingActionActivateParam;

            // The event carries only a serial, so the actor is resolved through the container.
            // Actors it cannot find are ignored along with other teams' actors.
            Actor chAction = actorContainer.GetMonster(converted.Serial);
            if (chAction == null || !MyInfo.Instance.IsOurTeam(chAction))
                return;

            Count--;
            // Clears only when the count reaches exactly zero. For example, a Count of 2 clears on
            // the second activation by our team.
            if (Count == 0)
                OnClearCondition?.Invoke(this);
        }
    }
}
