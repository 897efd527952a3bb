/*
 * An OnlyFail condition that raises a short flag each time turn end becomes available. Init
 * subscribes OnTurnEndAvailable, and each event sets Flag, invokes OnFlag, then clears Flag again.
 */
using System;
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using Events;

namespace Mission.Conditions
{
    public class WaitForTurnEndAvailable : AbstractCondition, IFlagableCondition
    {
        public WaitForTurnEndAvailable()
        {
            Type = ConditionType.OnlyFail;
        }

        /// <summary>
        /// True only while OnFlag is running, so listeners can read it during the callback.
        /// </summary>
        public bool Flag { get; private set; }
        public Action OnFlag { get; set; }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnTurnEndAvailable, OnTurnEndAvailable);
        }

        public void OnTurnEndAvailable(EventParamType param)
        {
            // Flag is set around the callback, so it reads true only inside OnFlag and false at
            // all other times.
            Flag = true;
            OnFlag?.Invoke();
            Flag = false;
        }
    }
}
