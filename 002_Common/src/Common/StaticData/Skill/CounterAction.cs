/*
 * Skill data for a counter: a lifetime in turns, a projectile count, an activation cap,
 * damage-reduce and counter-damage rates, and a projectile movement; it has no tooltip class.
 */
using System;
using Common.StaticData.Skill.Projectile;

namespace Common.StaticData.Skill
{
    [Serializable]
    [System.Xml.Serialization.XmlType("CounterAction")]
    public class CounterAction : SkillInfo
    {
        public int AliveTurn;
        public int ProjectileCount;
        public int MaxActiveCount;
        public float DamageReduceRate;
        public float CounterDamageRate;
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
