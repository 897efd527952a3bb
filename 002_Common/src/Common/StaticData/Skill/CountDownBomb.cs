/*
 * Skill data for a delayed bomb: a delay in turns, a radius, countdown and explosion effects, and
 * a hit freeze applied to the explosion.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class CountDownBomb : SkillInfo
    {
        public int DelayTurn;
        public float Radius;
        public VAHeader CountDownEffectPath;
        public VAHeader ExplosionEffectPath;
        public HitFreezeInfo ExplosionFreezeInfo;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.CountDownBomb);
        }
    }
}
