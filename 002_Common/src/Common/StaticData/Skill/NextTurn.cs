/*
 * Skill data with no fields of its own and no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [XmlType("NextTurn")]
    [Serializable]
    public class NextTurn : SkillInfo
    {
        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
