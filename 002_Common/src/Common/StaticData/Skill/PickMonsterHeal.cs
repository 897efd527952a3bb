/*
 * Skill data with a heal effect and a buff id; it has no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class PickMonsterHeal : SkillInfo
    {
        public VAHeader HealEffectPath;
        public string BuffId;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
