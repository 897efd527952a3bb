/*
 * Sling action data carrying only a buff id; its HitCount is always 0.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("ShotMonster")]
    public class ShotMonster : SlingActionInfo
    {
        public string BuffId;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
