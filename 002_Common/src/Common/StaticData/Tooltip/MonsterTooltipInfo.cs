using System;
using System.Collections.Generic;

namespace Common.StaticData.Tooltip
{
    /// <summary>
    /// Per-monster tooltip layout listing which numbers, with which icons, appear for the sling and
    /// combo actions.
    /// </summary>
    [Serializable]
    public class MonsterTooltipInfo : IntegerKeyData
    {
        [Serializable]
        public class TooltipInfo
        {
            public string SpriteName;
            public MonsterTooltipType TooltipType;
        }

        [Serializable]
        public class DescriptionInfo
        {
        }

        /// <summary>
        /// The XML element names are singular, so each repeated element adds one entry to the list.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SlingActionParam")]
        public List<TooltipInfo> SlingActionParams;

        [System.Xml.Serialization.XmlElement("ComboActionParam")]
        public List<TooltipInfo> ComboActionParams;     
     
        public DescriptionInfo ComboActionDescription;        
        public DescriptionInfo SlingActionDescription;
    }
}
