/*
 * Clears the condition at once when turn end is available. Otherwise it waits for the next
 * OnChangeTurn event and clears then.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    public class WaitForChangeTurnIfTurnEndStopped : AbstractCondition
    {
        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            // A missing step controller counts as turn end being available, so the condition
            // clears right away.
            if (stepController?.TurnEndAvailable ?? true)
            {
                OnClearCondition?.Invoke(this);
            }
            else
            {
                // Registered only on this branch, so the handler exists only when turn end is
                // stopped.
                eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
            }
        }

        public void OnChangeTurn(EventParamType param)
        {
            OnClearCondition?.Invoke(this);
        }
    }
}
