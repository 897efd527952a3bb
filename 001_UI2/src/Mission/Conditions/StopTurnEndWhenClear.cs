/*
 * An OnlyFail condition that, when its step clears, runs the base OnClearStep and then invokes
 * OnStopTurnEnd with true to hold turn end.
 */
using Common.StaticData.Mission;
using Common.Types;
using Events;

namespace Mission.Conditions
{
    public class StopTurnEndWhenClear : AbstractCondition
    {
        public StopTurnEndWhenClear()
        {
            Type = ConditionType.OnlyFail;
        }
        
        public override void OnClearStep()
        {
            base.OnClearStep();
            
            OnStopTurnEnd?.Invoke(true);
        }
    }
}
