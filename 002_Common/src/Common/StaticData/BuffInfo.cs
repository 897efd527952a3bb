using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData
{
    /// <summary>
    /// A buff's status types; their values are in the buff table by level.
    /// </summary>
    [Serializable]
    public class BuffInfo : IStaticData<string>
    {
        public string Id;
        public int AliveTurn;

        [XmlElement("Type")]
        public List<StatusType> TypeList = new List<StatusType>();

        public string Key { get { return Id; } }
    }
}
