using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Locale;

namespace Common.StaticData
{
    /// <summary>
    /// One scene of the intro story. Position is "Left", "Right" or "Center".
    /// </summary>
    [Serializable]
    public class Talk
    {
        public string Position;
        public LocaleType TalkerName;
        public string TalkerSprite;
        public string BackgroundSprite;

        [XmlElement("Speech")]
        public List<LocaleType> Speech = new List<LocaleType>();
    }
}
