/*
 * An OnlyFail condition with no Init of its own. When its step clears, it runs the base
 * OnClearStep and then invokes OnStopTurnEnd with false to release the turn-end hold.
 */
using Common.StaticData.Mission;
using Common.Types;
using Events;

namespace Mission.Conditions
{
    public class ProcessTurnEndWhenClear : AbstractCondition
    {
        public ProcessTurnEndWhenClear()
        {
            Type = ConditionType.OnlyFail;
        }
        
        public override void OnClearStep()
        {
            base.OnClearStep();
            
            OnStopTurnEnd?.Invoke(false);
        }
    }
}
