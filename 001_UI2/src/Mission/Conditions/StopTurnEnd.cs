/*
 * Holds turn end by invoking OnStopTurnEnd with true as soon as Init runs. It is marked OnlyFail
 * in its constructor and does not invoke OnClearCondition itself.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Events;

namespace Mission.Conditions
{
    public class StopTurnEnd : AbstractCondition
    {
        public StopTurnEnd()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            
            OnStopTurnEnd?.Invoke(true);
        }
    }
}
