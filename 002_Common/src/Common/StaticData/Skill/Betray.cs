/*
 * Skill data with a lifetime in turns and a buff id; it has no XmlType attribute, so XmlSerializer
 * uses the class name as its type name.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class Betray : SkillInfo
    {
        public int AliveTurn;
        public string BuffId;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.Betray);
        }
    }
}
