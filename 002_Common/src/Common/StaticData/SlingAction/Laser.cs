/*
 * Describes a sling action made of several LaserInfo entries, serialized inline as repeated
 * LaserInfo elements. HitCount adds up every entry's MaxHitCount, so 2 and 3 give 5. The tooltip
 * count uses only the first entry, or 0 when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MessagePack;

using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("Laser")]
    public class Laser : SlingActionInfo
    {
        public override int HitCount
        {
            get
            {
                return LaserInfos.Sum(info => info.MaxHitCount);
            }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                return LaserInfos.Count == 0 ? 0 : LaserInfos[0].MaxHitCount;
            }
        }
        [System.Xml.Serialization.XmlElement("LaserInfo")]
        public List<LaserInfo> LaserInfos = new List<LaserInfo>();
    }
}
