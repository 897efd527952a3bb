/*
 * Sling action data with a MaxCount and a shield lifetime in turns; its HitCount is always 0.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("GiveShield")]
    public class GiveShield : SlingActionInfo
    {
        public int MaxCount;
        public int ShieldAliveTurn;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
