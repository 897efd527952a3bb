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
        [Serializable]
        public class StateInfo
        {
            public string Id;
            public string AnimationPath;
            public string SpeechSoundPath;
        }

        [XmlElement("State")]
        public List<StateInfo> States = new List<StateInfo>();
    }
}
