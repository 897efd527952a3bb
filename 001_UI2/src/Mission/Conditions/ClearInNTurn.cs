/*
 * Ends the mission with a false result once the configured number of turn-end-available events has
 * passed. Init reads the count and subscribes OnTurnEndAvailable, and each event counts down by
 * one.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using Events;

namespace Mission.Conditions
{
    public class ClearInNTurn : AbstractCondition
    {
        /// <summary>
        /// Events left before the mission ends, read from the Count parameter.
        /// </summary>
        private int _turnCount;

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            _turnCount = ParamParser.GetInt(param, ConditionParamType.Count);
            eventHandler.AddHandler(this, EventAttributeType.OnTurnEndAvailable, OnTurnEndAvailable);
        }

        private void OnTurnEndAvailable(EventParamType param)
        {
            _turnCount--;

            // Uses <= so a count of zero or less ends on the first event. With a count of 2, the
            // mission ends on the second event.
            if (_turnCount <= 0)
                OnEndMission?.Invoke(false);
        }
    }
}
