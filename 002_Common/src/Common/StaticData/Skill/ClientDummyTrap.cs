/*
 * Skill data with no fields of its own; GetTooltipType returns null, so it has no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("ClientDummyTrap")]
    public class ClientDummyTrap : SkillInfo
    {
        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
