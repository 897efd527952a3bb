/*
 * Skill data for a chained fireball: a marking effect, one damage rate each for single, double,
 * triple and quadruple hits, a hit time, an animation index and a projectile movement.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Skill.Projectile;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("ChainFireBall")]
    public class ChainFireBall : SkillInfo
    {
        public VAHeader MarkingEffectPath;

        public float DefaultDamageRate;
        public float DoubleHitDamageRate;
        public float TripleHitDamageRate;
        public float QuadraHitDamageRate;

        public float HitTime;

        /// <summary>
        /// Keeps -1 when the XML gives no value for it.
        /// </summary>
        public int ChainAttackAnimationIndex = -1;

        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.ChainFireBall);
        }
    }
}
