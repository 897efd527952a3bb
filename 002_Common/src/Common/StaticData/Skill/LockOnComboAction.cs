/*
 * Skill data with a lifetime in turns, a buff id, marking and target effects, and the combo action
 * types it applies to.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class LockOnComboAction : SkillInfo
    {
        public int AliveTurn;
        public string BuffId;
        public VAHeader MarkingEffectPath;
        public VAHeader TargetEffectPath;
        /// <summary>
        /// Each repeated ApplyComboActionType element adds one string, with no wrapper element.
        /// </summary>
        [XmlElement("ApplyComboActionType")]
        public List<string> ApplyComboActionTypes;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.LockOnComboAction);
        }
    }
}
