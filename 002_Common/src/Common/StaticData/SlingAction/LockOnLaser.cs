/*
 * Describes a sling action with a single LaserInfo. HitCount is that laser's MaxHitCount, so
 * LaserInfo must be set before HitCount is read.
 */
using System;

using MessagePack;

using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("LockOnLaser")]
    public class LockOnLaser : SlingActionInfo
    {
        public LaserInfo LaserInfo;

        public override int HitCount
        {
            get
            {
                return LaserInfo.MaxHitCount;
            }
        }
    }
}
