/*
 * Describes a sling action wrapping a RushInfo. HitCount adds one to its splash's MaxHitCount, so
 * a splash of 3 gives 4.
 */
using System;

using MessagePack;

using Common.Types;
using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("Rush")]
    public class Rush : SlingActionInfo
    {
        public RushInfo RushInfo;

        public override int HitCount
        {
            get
            {
                return 1 + RushInfo.SplashInfo.MaxHitCount;
            }
        }
    }
}
