/*
 * Describes a sling action that hits along one DistanceHitInfo. HitCount is that info's
 * MaxHitCount, so HitInfo must be non-null.
 */
using System;

using MessagePack;

using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("Slash")]
    public class Slash : SlingActionInfo
    {
        public DistanceHitInfo HitInfo;

        public override int HitCount
        {
            get
            {
                return HitInfo.MaxHitCount;
            }
        }
    }
}
