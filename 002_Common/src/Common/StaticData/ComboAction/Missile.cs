/*
 * Four missile combo action types share the same hit counting over a list of missiles read from
 * repeated MissileInfo elements. Each missile counts one direct hit plus the maximum hits of all
 * its splash areas. Tooltips look only at the first missile and its first splash, and
 * CountUsingTooltip reports how many missiles there are. MultiLockOnMissile adds a lock-on effect
 * and NearMissile adds a homing flag, but none of the counts read either.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common.Logic;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Missile")]
    public class Missile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();

        public override int HitCount
        {
            // Example: missiles with splash maxima [2, 3] and [] give (1 + 5) + (1 + 0) = 7.
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            // An empty list gives 0. A first missile with no splash gives 1. Otherwise the result
            // is its first splash maximum plus the direct hit, so [2, 3] gives 3.
            get { return MissileInfos.Count == 0 ? 0 : (MissileInfos[0].SplashInfos.Count == 0 ? 1 : MissileInfos[0].SplashInfos[0].MaxHitCount + 1); }
        }

        public override int CountUsingTooltip
        {
            // Number of missiles: two MissileInfo entries give 2, and an empty list gives 0.
            get { return MissileInfos.Count; }
        }
    }

    [Serializable]
    [XmlType("LockOnMissile")]
    public class LockOnMissile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();

        public override int HitCount
        {
            // Same per-missile sum as Missile: one direct hit plus every splash maximum.
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get { return MissileInfos.Count == 0 ? 0 : (MissileInfos[0].SplashInfos.Count == 0 ? 1 : MissileInfos[0].SplashInfos[0].MaxHitCount + 1); }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }

    [Serializable]
    [XmlType("MultiLockOnMissile")]
    public class MultiLockOnMissile : ComboActionInfo
    {
        /// <summary>
        /// Effect reference for the lock-on; the counts below do not read it.
        /// </summary>
        public VAHeader LockOnEffectPath;

        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();

        public override int HitCount
        {
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get { return MissileInfos.Count == 0 ? 0 : (MissileInfos[0].SplashInfos.Count == 0 ? 1 : MissileInfos[0].SplashInfos[0].MaxHitCount + 1); }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }

    [Serializable]
    [XmlType("NearMissile")]
    public class NearMissile : ComboActionInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos = new List<MissileInfo>();

        /// <summary>
        /// Plain flag; the hit counts in this class do not depend on it.
        /// </summary>
        public bool IsHoming;

        public override int HitCount
        {
            get { return MissileInfos.Sum(info => 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount)); }
        }

        public override int HitCountUsingTooltip
        {
            get { return MissileInfos.Count == 0 ? 0 : (MissileInfos[0].SplashInfos.Count == 0 ? 1 : MissileInfos[0].SplashInfos[0].MaxHitCount + 1); }
        }

        public override int CountUsingTooltip
        {
            get { return MissileInfos.Count; }
        }
    }
}
