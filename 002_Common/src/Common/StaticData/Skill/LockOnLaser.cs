/*
 * Skill data for a lock-on laser: push settings, a marking effect, hit interval, hit cap, radius,
 * length and a beam effect.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [XmlType("LockOnLaser")]
    [Serializable]
    public class LockOnLaser : SkillInfo
    {
        /// <summary>
        /// Starts non-null, so data that omits PushInfo still yields an object.
        /// </summary>
        public PushInfo PushInfo = new PushInfo();
        public VAHeader MarkingEffectPath;
        public float HitInterval;
        public float MaxHitCount;
        public float Radius;
        public float Length;
        public VAHeader EffectPath;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.LockOnLaser);
        }
    }
}
