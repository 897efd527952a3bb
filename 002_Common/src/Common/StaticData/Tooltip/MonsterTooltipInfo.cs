/*
 * Serializable tooltip definition for one integer key. It holds three lists of tooltip entries,
 * for sling, combo and auto actions, plus name and description texts for the sling and combo
 * actions. Each entry pairs a sprite and title with the MonsterTooltipType that
 * MonsterTooltipGetter resolves into a number.
 */
using System;
using System.Collections.Generic;
using Common.Locale;

namespace Common.StaticData.Tooltip
{
    [Serializable]
    public class MonsterTooltipInfo : IntegerKeyData
    {
        [Serializable]
        public class TooltipInfo
        {
            public string SpriteName;
            public MonsterTooltipType TooltipType;
            public LocaleType Title;
        }

        [Serializable]
        public class DescriptionInfo
        {
            public LocaleType Name;
            public LocaleType Description;
        }

        /// <summary>
        /// XmlElement on a list makes XmlSerializer write each entry as a repeated SlingActionParam
        /// element with no wrapping element. The other two lists work the same way.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SlingActionParam")]
        public List<TooltipInfo> SlingActionParams;

        [System.Xml.Serialization.XmlElement("ComboActionParam")]
        public List<TooltipInfo> ComboActionParams;

        [System.Xml.Serialization.XmlElement("AutoActionParam")]
        public List<TooltipInfo> AutoActionParams;     
     
        public DescriptionInfo ComboActionDescription;        
        public DescriptionInfo SlingActionDescription;
    }
}
