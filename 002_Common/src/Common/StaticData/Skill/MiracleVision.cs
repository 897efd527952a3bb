/*
 * Skill data with a maximum bound count and a buff id; its tooltip class is MiracleVision.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class MiracleVision : SkillInfo
    {
        public int MaxBoundCount;
        public string BuffId;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.MiracleVision);
        }
    }
}
