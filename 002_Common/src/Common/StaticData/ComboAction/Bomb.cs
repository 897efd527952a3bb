/*
 * Combo action data holding a list of splash areas read from repeated SplashInfo XML elements; its
 * hit count is the sum of every splash's maximum hits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Bomb")]
    public class Bomb : ComboActionInfo
    {
        [XmlElement("SplashInfo")]
        public List<SplashInfo> SplashInfos = new List<SplashInfo>();

        public override int HitCount
        {
            get { return SplashInfos.Sum(info => info.MaxHitCount); }
        }

        /// <summary>
        /// Tooltips show only the first splash: maxima 3 and 2 give HitCount 5 but a tooltip value
        /// of 3, and an empty list gives 0.
        /// </summary>
        public override int HitCountUsingTooltip
        {
            get { return SplashInfos.Count == 0 ? 0 : SplashInfos[0].MaxHitCount; }
        }
    }
}
