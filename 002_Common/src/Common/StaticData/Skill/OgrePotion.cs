/*
 * Skill data with a buff id, a buff effect and a projectile movement; GetTooltipType returns null.
 */
using System;
using Common.StaticData.Skill.Projectile;

namespace Common.StaticData.Skill
{
    [Serializable]
    [System.Xml.Serialization.XmlType("OgrePotion")]
    public class OgrePotion : SkillInfo
    {
        public string BuffId;
        public VAHeader BuffEffectPath;
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
