/*
 * Three rush combo action types, each carrying one RushInfo and counting the rush's own hit plus
 * its splash maximum.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Rush")]
    public class Rush : ComboActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            // Example: a splash MaxHitCount of 3 gives 4, and the tooltip uses the same value
            // through the base fallback.
            get { return 1 + RushInfo.SplashInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("LockOnRush")]
    public class LockOnRush : ComboActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            get { return 1 + RushInfo.SplashInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("NearRush")]
    public class NearRush : ComboActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            get { return 1 + RushInfo.SplashInfo.MaxHitCount; }
        }
    }
}
