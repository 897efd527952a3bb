/*
 * Sling action data holding a list of missiles, each with its own splash list; it counts hits over
 * all missiles, but its tooltip count looks only at the first missile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("Missile")]
    public class Missile : SlingActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();
        public int MaxActivateCount = 1;

        public override int HitCount
        {
            get
            {
                // Each missile counts as one hit plus the MaxHitCount of every splash it has; for
                // example, two missiles, one with splashes of 2 and 3 and one with none, give
                // (1+5)+(1+0)=7.
                return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount));
            }
        }
        public override int HitCountUsingTooltip
        {
            get
            {
                // Looks only at the first missile and its first splash, so the same two missiles
                // would show 3 here, not 7.
                if(MissileInfos.Count == 0)
                    return 0;
                else if(MissileInfos[0].SplashInfos.Count == 0)
                    return 1;
                else
                    return MissileInfos[0].SplashInfos[0].MaxHitCount + 1;
            }
        }
    }
}
