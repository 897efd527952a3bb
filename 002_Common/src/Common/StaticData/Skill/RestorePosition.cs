/*
 * Skill data for restoring a position: start and end effects plus three delays, one for the
 * restore itself and one each for hiding and showing the model.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("RestorePosition")]
    public class RestorePosition : SkillInfo
    {
        public VAHeader RestorePositionStartEffectPath;
        public VAHeader RestorePositionEndEffectPath;
        public float RestoreDelayTime;
        public float ModelHideDelayTime;
        public float ModelShowDelayTime;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.RestorePosition);
        }
    }
}
