/*
 * Skill data for an exploding shot: where it activates, push settings, radius, explosion and
 * marking effects, a hit freeze for the explosion, a fixed-target flag and the projectile movement
 * that delivers it.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.StaticData.Skill.Projectile;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [XmlType("BoomShot")]
    [Serializable]
    public class BoomShot : SkillInfo
    {
        /// <summary>
        /// Picks whether the skill activates at the target's position or at the user's own
        /// position.
        /// </summary>
        public enum ActivePositionType
        {
            Target,
            Self,
        }

        public ActivePositionType PositionType;
        /// <summary>
        /// Starts non-null, so data that omits PushInfo still yields an object.
        /// </summary>
        public PushInfo PushInfo = new PushInfo();
        public float Radius;
        public VAHeader ExplosionEffectPath;
        public VAHeader MarkingEffectPath;
        public HitFreezeInfo ExplosionFreezeInfo;
        public bool IsFixedTarget;
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.BoomShot);
        }
    }
}
