/*
 * Skill data with a buff id and a list of monster ids to exclude.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class DelayedComboAction : SkillInfo
    {
        /// <summary>
        /// Each repeated ExceptedMonsterId element adds one id directly to the list, with no
        /// wrapper element; the field name itself is spelled differently.
        /// </summary>
        [XmlElement("ExceptedMonsterId")]
        public List<int> ExcepedMonsterIds;
        public string BuffId;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.DelayedComboAction);
        }
    }
}
