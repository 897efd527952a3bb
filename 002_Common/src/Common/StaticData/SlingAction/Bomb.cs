/*
 * Describes a sling action built from splash areas, read from repeated SplashInfo XML elements
 * rather than a wrapping list element. HitCount adds up every splash's MaxHitCount, so splashes of
 * 3 and 5 give 8. The tooltip count uses only the first splash, giving 3 in that case, and an
 * empty list gives 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MessagePack;

using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("Bomb")]
    public class Bomb : SlingActionInfo
    {
        public override int HitCount
        {
            get
            {
                return SplashInfos.Sum(info => info.MaxHitCount);
            }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                return SplashInfos.Count == 0 ? 0 : SplashInfos[0].MaxHitCount;
            }
        }

        [System.Xml.Serialization.XmlElement("SplashInfo")]
        public List<SplashInfo> SplashInfos = new List<SplashInfo>();
        /// <summary>
        /// Starts at 1 when the data leaves the field out.
        /// </summary>
        public int MaxActivateCount = 1;
    }
}
