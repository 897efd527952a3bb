/*
 * Static data for the HomingMissile skill; its curved missiles are read from repeated
 * CurvedMissileInfo XML elements. GetTooltipType names the tooltip class that counts them.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.SkillTooltip;
using System.Collections.Generic;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("HomingMissile")]
    public class HomingMissile : SkillInfo
    {
        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.HomingMissile);
        }

        [XmlElement("CurvedMissileInfo")]
        public List<CurvedMissileInfo> CurvedMissileInfos = new List<CurvedMissileInfo>();
    }
}
