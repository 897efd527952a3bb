/*
 * Skill data that holds only a buff id and a target effect; its tooltip class is
 * Common.SkillTooltip.KillStack.
 */
using System;
using System.Xml.Serialization;
using Common.Logic;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class KillStack : SkillInfo
    {
        public string BuffId;
        public VAHeader TargetEffect;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.KillStack);
        }
    }
}
