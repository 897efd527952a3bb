/*
 * Skill data with a target effect, one missile and an activation turn count; its tooltip class is
 * PiratesSkill.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("PiratesSkill")]
    public class PiratesSkill : SkillInfo
    {
        public VAHeader TargetEffect;
        public MissileInfo MissileInfo;
        /// <summary>
        /// Stays at 1 when the XML leaves it out.
        /// </summary>
        public int ActivateTurnCount = 1;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.PiratesSkill);
        }
    }
}
