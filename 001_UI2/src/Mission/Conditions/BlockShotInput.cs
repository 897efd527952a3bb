/*
 * Sets the UI raycaster's forced input block from the Option0 boolean during Init, then clears the
 * condition at once, so the step never waits on it.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using Input;

namespace Mission.Conditions
{
    public class BlockShotInput : AbstractCondition
    {
        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            bool blockInput = ParamParser.GetBool(param, ConditionParamType.Option0);
            // The block stays as set after this condition clears; nothing here restores it.
            UIRaycaster.Instance.ForceBlock = blockInput;
            OnClearCondition?.Invoke(this);
        }
    }
}
