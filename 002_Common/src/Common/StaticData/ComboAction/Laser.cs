/*
 * Three laser combo action types. Laser holds a list of lasers from repeated LaserInfo elements
 * and sums their maximum hits. LockOnLaser and NearLaser each carry a single LaserInfo, report its
 * maximum directly and keep the base tooltip fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Laser")]
    public class Laser : ComboActionInfo
    {
        [XmlElement("LaserInfo")]
        public List<LaserInfo> LaserInfos = new List<LaserInfo>();

        public override int HitCount
        {
            get { return LaserInfos.Sum(info => info.MaxHitCount); }
        }

        /// <summary>
        /// Only the first laser's maximum is shown: lasers of 2 and 4 hits give HitCount 6 but a
        /// tooltip value of 2, and an empty list gives 0.
        /// </summary>
        public override int HitCountUsingTooltip
        {
            get { return LaserInfos.Count == 0 ? 0 : LaserInfos[0].MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("LockOnLaser")]
    public class LockOnLaser : ComboActionInfo
    {
        public LaserInfo LaserInfo;

        public override int HitCount
        {
            get { return LaserInfo.MaxHitCount; }
        }
    }

    [Serializable]
    [XmlType("NearLaser")]
    public class NearLaser : ComboActionInfo
    {
        public LaserInfo LaserInfo;

        public override int HitCount
        {
            get { return LaserInfo.MaxHitCount; }
        }
    }
}
