/*
 * MoveInfo that also flags whether it penetrates enemies, serialized under the XML type name
 * SlingInfo.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    [XmlType("SlingInfo")]
    public class SlingInfo : MoveInfo
    {
        public bool IsPenetrateEnemy;
    }
}
