/*
 * Combo action data listing push areas from repeated PushAreaInfo elements; its hit count comes
 * from the configured TooltipHitcount rather than from the areas.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
	[XmlType("PushArea")]
	public class PushArea : ComboActionInfo
	{
        [XmlElement("PushAreaInfo")]
		public List<PushAreaInfo> PushAreaInfos;

        public int TooltipHitcount;

        public override int HitCount
        {
            get { return TooltipHitcount; }
        }
	}
}
