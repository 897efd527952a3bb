/*
 * Skill data for a shield that lasts ShieldAliveTurn turns and is delivered by a projectile
 * movement; it has no tooltip class, unlike the same-named sling action.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Skill.Projectile;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("GiveShield")]
    public class GiveShield : SkillInfo
    {
        public int ShieldAliveTurn;
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
