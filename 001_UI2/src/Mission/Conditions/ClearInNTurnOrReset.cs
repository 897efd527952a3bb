/*
 * An OnlyFail condition that asks the mission to reset to a stored step once a set number of turn
 * changes has passed. Init reads TurnCount and picks the reset step, then subscribes OnChangeTurn.
 * Each turn change counts down, and at zero or below it invokes OnResetMission with that step
 * index.
 */
using System.Collections.Generic;
using Common.StaticData.Mission;
using Common.Types;
using Events;

namespace Mission.Conditions
{
    public class ClearInNTurnOrReset : AbstractCondition
    {
        /// <summary>
        /// Step to go back to, fixed once in Init.
        /// </summary>
        private int _resetStepIndex;

        public ClearInNTurnOrReset()
        {
            Type = ConditionType.OnlyFail;
        }

        public int TurnCount { get; private set; }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler,
            ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            TurnCount = ParamParser.GetInt(param, ConditionParamType.Count);

            // An explicit StepIndex parameter wins; int.Parse throws if its value is not an
            // integer. Without that parameter, the step current at Init is used, or 0 when there
            // is no step controller.
            ConditionParam param0 = param.Find(p => p.Type == ConditionParamType.StepIndex);
            if (param0 == null)
                _resetStepIndex = stepController?.CurrentStepIndex ?? 0;
            else
                _resetStepIndex = int.Parse(param0.Value);

            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
        }

        public void OnChangeTurn(EventParamType param)
        {
            TurnCount--;
            // The <= test means that every later turn change after the count runs out asks for the
            // reset again. With a TurnCount of 3, the first reset request comes on the third
            // change.
            if (TurnCount <= 0)
                OnResetMission?.Invoke(_resetStepIndex);
        }
    }
}
