/*
 * Static data for the BulletRush skill, covering bullet and collision effects, bullet radius and
 * rush settings. GetTooltipType names the tooltip class, which reads the splash info inside
 * RushInfo.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("BulletRush")]
    public class BulletRush : SkillInfo
    {
        public VAHeader BulletEffectPath;
        public VAHeader FirstCollisionEffectPath;
        public bool RemoveBulletEffectAfterCollision;
        public float BulletRadius;
        public Action.RushInfo RushInfo;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.BulletRush);
        }
    }
}
