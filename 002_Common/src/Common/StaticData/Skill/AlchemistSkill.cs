/*
 * Skill data read from XML under the name AlchemistSkill: a parabolic missile, a lifetime in
 * turns, a radius, a buff id and an area effect.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("AlchemistSkill")]
    public class AlchemistSkill : SkillInfo
    {
        public ParabolicMissileInfo ParabolicMissile;
        public int AliveTurn;
        public float Radius;
        public string BuffId;
        public VAHeader AreaEffectPath;

        public override Type GetTooltipType()
        {
            // Fully qualified because, inside this namespace, the bare name AlchemistSkill would
            // resolve to this data class rather than to the tooltip class.
            return typeof(Common.SkillTooltip.AlchemistSkill);
        }
    }
}
