/*
 * Static data for the SwitchPosition skill, covering start and end effects, switch and model
 * hide/show delays, and the BuffId. The tooltip takes its damage values and alive turns from that
 * buff's entry.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("SwitchPosition")]
    public class SwitchPosition : SkillInfo
    {
        public VAHeader SwitchPositionStartEffectPath;
        public VAHeader SwitchPositionEndEffectPath;
        public float SwitchDelayTime;
        public float ModelHideDelayTime;
        public float ModelShowDelayTime;
        public string BuffId;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.SwitchPosition);
        }
    }
}
