/*
 * At the start of each of our turns, if ArenaHelper says any skill can be used, this shows the
 * skill-selection direction message. It is OnlyFail, never invokes OnClearCondition and never
 * hides the message, so it repeats on every qualifying turn of the step.
 */
using System.Collections.Generic;

using Common.Types;
using Common.StaticData.Mission;

using Events;

namespace Mission.Conditions
{
    public class UseSkillAlarm : AbstractCondition
    {
        public UseSkillAlarm()
        {
            Type = ConditionType.OnlyFail;
        }

        public override void Init(List<ConditionParam> param, MissionEventHandler eventHandler, ActorContainer actorContainer, StepController stepController)
        {
            base.Init(param, eventHandler, actorContainer, stepController);

            eventHandler.AddHandler(this, EventAttributeType.OnChangeTurn, OnChangeTurn);
        }

        public void OnChangeTurn(EventParamType param)
        {
            var changeTurnParam = param as OnChangeTurnParam;
            // Turn changes to the other team are ignored.
            if (Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Team != changeTurnParam.Team)
            {
                return;
            }

            // When no skill is currently usable, no message is shown for that turn.
            if (!ArenaHelper.CanUseAnySkill())
            {
                return;
            }

            UI2.Tutorial.TutorialMessage.Instance.OnShowDirectionMessage(Localizing.Instance.GetValue("MissionInfo.SelectSkillGuide"));
        }
    }
}
