/*
 * Releases the turn-end hold by invoking OnStopTurnEnd with false during Init, then clears the
 * condition at once, acting as a one-shot step action.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    public class ProcessTurnEnd : AbstractCondition
    {
        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            
            OnStopTurnEnd?.Invoke(false);
            OnClearCondition?.Invoke(this);
        }
    }
}
