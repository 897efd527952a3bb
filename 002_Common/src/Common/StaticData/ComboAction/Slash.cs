/*
 * Combo action data for a single distance-based hit; its hit count, and so its tooltip count, is
 * HitInfo's maximum.
 */
using System;
using System.Xml.Serialization;
using Common.Types;
using Common.Logic;
using MessagePack;
using Common.StaticData.Action;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Slash")]
    public class Slash : ComboActionInfo
    {
        public DistanceHitInfo HitInfo;

        public override int HitCount
        {
            get { return HitInfo.MaxHitCount; }
        }
    }
}
