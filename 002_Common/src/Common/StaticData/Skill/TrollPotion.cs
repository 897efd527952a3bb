/*
 * Skill data holding only a projectile movement; GetTooltipType returns null.
 */
using System;
using Common.StaticData.Skill.Projectile;

namespace Common.StaticData.Skill
{
    [Serializable]
    [System.Xml.Serialization.XmlType("TrollPotion")]
    public class TrollPotion : SkillInfo
    {
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
