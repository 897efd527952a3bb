/*
 * Combo action data for a hit repeated along a chain of targets, with percent damage values for
 * the actor and the summoner exposed through the IPercentDamagable getters.
 */
using System;
using System.Xml.Serialization;
using Common.Logic;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("ChainSlash")]
    public class ChainSlash : ComboActionInfo, IPercentDamagable
    {
        public DistanceHitInfo HitInfo;

        public OffsetInfo Offset = new OffsetInfo();

        public int MaxChainCount;

        public float PercentDamageForActor;
        public float PercentDamageForSummoner;

        public float GetPercentDamageForActor() { return PercentDamageForActor; }
        public float GetPercentDamageForSummoner() { return PercentDamageForSummoner; }

        public override int HitCount
        {
            // The total multiplies chain length by the per-hit maximum: MaxChainCount 4 with
            // MaxHitCount 2 gives 8, while the tooltip shows only the 2.
            get { return MaxChainCount * HitInfo.MaxHitCount; }
        }

        public override int HitCountUsingTooltip
        {
            get { return HitInfo.MaxHitCount; }
        }
    }
}
