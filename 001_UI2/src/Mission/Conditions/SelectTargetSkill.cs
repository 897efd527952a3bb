/*
 * Highlights the skill slot at the configured Index and waits until the skill with the configured
 * SkillId is selected. It then hides the highlight and clears the condition. Start is empty, so
 * all the work happens in Init and the event handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Events;

namespace Mission.Conditions
{
    public class SelectTargetSkill : AbstractCondition, IStartableCondition
    {
        public int SkillId { get; private set; }
        public int Index { get; private set; }

        public SelectTargetSkill() { }
        public override void Init(List<Common.StaticData.Mission.ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);
            SkillId = ParamParser.GetInt(param, Common.Types.ConditionParamType.GetInt);
            Index = ParamParser.GetInt(param, Common.Types.ConditionParamType.GetNum);
            UI2.Tutorial.TutorialMessage.Instance.OnShowSelectSkill(Index);
            eventHandler.AddHandler(this, EventAttributeType.OnToggleSkillResult, OnToggleSkillResult);
        }

        public void OnToggleSkillResult(EventParamType param)
        {
            var skillResult = param as OnToggleSkillResultParam;
            // Only a Select result counts and all other toggle results are ignored. A Select of a
            // different skill id keeps the highlight up.
            if (skillResult.Result != Common.Types.ToggleSkillResult.Select)
            {
                return;
            }

            if (skillResult.SkillId == SkillId)
            {
                UI2.Tutorial.TutorialMessage.Instance.OnHideSelectSkill();
                OnClearCondition?.Invoke(this);
            }
        }
        public System.Collections.IEnumerator Start()
        {
            yield break;
        }
    }
}
