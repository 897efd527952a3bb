/*
 * Skill data for a tornado: hit time, damage, radius, hit interval, speed, marking and main
 * effects, and a projectile movement; it lengthens the inherited ProcessTime by HitTime.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Skill.Projectile;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("Tornado")]
    public class Tornado : SkillInfo
    {
        public float HitTime;
        public float Damage;
        public float Radius;
        public float HitInterval;
        public float Speed;
        public VAHeader MarkingEffectPath;
        public VAHeader EffectPath;
        public IProjectileMove ActiveMoveObject;

        /// <summary>
        /// Adds HitTime to the base value; for example, a base of 1.5 with a HitTime of 2 gives
        /// 3.5.
        /// </summary>
        public override float ProcessTime
        {
            get { return base.ProcessTime + HitTime; }
        }

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.Tornado);
        }
    }
}
