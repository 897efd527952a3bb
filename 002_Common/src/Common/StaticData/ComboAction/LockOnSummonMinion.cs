/*
 * Combo action data for summoning minions that are thrown along a curve over ThrowTime and live
 * AliveTurn turns; the action counts no hits.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("LockOnSummonMinion")]
    public class LockOnSummonMinion : ComboActionInfo
    {
        public int AliveTurn;

        public string ThrowMinionCurveId;
        public float ThrowTime;

        [XmlElement("SummonInfo")]
        public List<SummonMinionInfo> SummonInfos;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
