/*
 * Trap skill data with a lifetime in turns and a projectile movement; GetTooltipType returns null,
 * so there is no tooltip class.
 */
using System;
using Common.StaticData.Skill.Projectile;

namespace Common.StaticData.Skill
{
    [Serializable]
    [System.Xml.Serialization.XmlType("SummonerCounterTrap")]
    public class SummonerCounterTrap : SkillInfo
    {
        public int AliveTurn;
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
