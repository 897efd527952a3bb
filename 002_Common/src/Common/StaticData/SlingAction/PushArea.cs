/*
 * Sling action data holding push areas read from repeated PushAreaInfo elements; its HitCount is
 * the stored TooltipHitcount value and is not derived from the areas.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Logic;
using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("PushArea")]
    public class PushArea : SlingActionInfo
    {
        public int TooltipHitcount;

        [XmlElement("PushAreaInfo")]
        public List<PushAreaInfo> PushAreaInfos;

        public override int HitCount
        {
            get { return TooltipHitcount; }
        }
    }
}
