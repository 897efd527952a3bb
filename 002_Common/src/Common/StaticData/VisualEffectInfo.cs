/*
 * Visual effect entry read from the XML attributes Name and Path, keyed by Name.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    public class VisualEffectInfo : IStaticData<string>
    {
        [XmlAttribute]
        public string Name;

        [XmlAttribute]
        public string Path;

        public string Key { get { return Name; } }
    }
}
