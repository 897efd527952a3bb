/*
 * Skill data for chain lightning: the interval between hits, a hit cap, a radius and the
 * projectile movement used to launch it.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Skill.Projectile;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("ChainLightning")]
    public class ChainLightning : SkillInfo
    {
        public float HitInterval;
        public float MaxHitCount;
        public float Radius;

        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.ChainLightning);
        }
    }
}
