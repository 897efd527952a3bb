/*
 * Intro talk lines, each a repeated Talk element with no wrapping list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    public class IntroInfo
    {
        [XmlElement("Talk")]
        public List<Talk> Talk = new List<Talk>();
    }
}
