using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    /// <summary>
    /// A summoner's emotions, in the order of the emotion menu.
    /// </summary>
    [Serializable]
    public class EmotionInfo : IntegerKeyData
    {
        [XmlElement("State")]
        public List<EmotionStateInfo> States = new List<EmotionStateInfo>();
    }
}
