/*
 * Combo action data for curved missiles read from repeated CurvedMissileInfo elements, where each
 * missile counts as one hit.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("HomingMissile")]
    public class HomingMissile : ComboActionInfo
    {
        [XmlElement("CurvedMissileInfo")]
        public List<CurvedMissileInfo> CurvedMissileInfos = new List<CurvedMissileInfo>();

        public float OffsetRandomtRate;

        public override int HitCount
        {
            get { return CurvedMissileInfos.Count; }
        }

        /// <summary>
        /// Tooltips show one hit per missile and report the missile count separately: three entries
        /// give HitCount 3, a tooltip hit of 1 and a count of 3.
        /// </summary>
        public override int HitCountUsingTooltip
        {
            get { return 1; }
        }

        public override int CountUsingTooltip
        {
            get { return CurvedMissileInfos.Count; }
        }
    }
}
