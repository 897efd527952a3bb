/*
 * Skill data with a buff id, an IsTeam flag and a projectile movement; its tooltip class is
 * StatusDelta.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Skill.Projectile;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("StatusDelta")]
    public class StatusDelta : SkillInfo
    {
        public string BuffId;
        public bool IsTeam;
        public IProjectileMove ActiveMoveObject;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.StatusDelta);
        }
    }
}
