/*
 * Skill data holding a list of lasers, one per LaserInfo element; its tooltip class is
 * MultiLockOnLaser.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [XmlType("MultiLockOnLaser")]
    [Serializable]
    public class MultiLockOnLaser : SkillInfo
    {
        /// <summary>
        /// Starts empty, so data with no LaserInfo elements yields an empty list rather than null.
        /// </summary>
        [XmlElement("LaserInfo")]
        public List<LaserInfo> LaserInfos = new List<LaserInfo>();

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.MultiLockOnLaser);
        }
    }
}
