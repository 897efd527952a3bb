/*
 * Describes a sling action that chains hits: HitInfo sets the per-hit distance and hit count,
 * MaxChainCount caps the chain, and MonsterTooltipGetter reads ReturnDistance. The two percent
 * fields back IPercentDamagable, and the tooltip getter multiplies them by 100.
 */
using System;

using MessagePack;

using Common.StaticData.Action;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("ChainSlash")]
    public class ChainSlash : SlingActionInfo, IPercentDamagable
    {
        public DistanceHitInfo HitInfo;
        public float ReturnDistance;
        public int MaxChainCount;
        public float PercentDamageForActor;
        public float PercentDamageForSummoner;

        public float GetPercentDamageForActor()
        {
            return PercentDamageForActor;
        }

        public float GetPercentDamageForSummoner()
        {
            return PercentDamageForSummoner;
        }

        public override int HitCount
        {
            get
            {
                // Total hits are chains times hits per chain, so MaxChainCount 4 with
                // HitInfo.MaxHitCount 2 gives 8, while the tooltip shows 2. HitInfo must be set.
                return MaxChainCount * HitInfo.MaxHitCount;
            }
        }

        public override int HitCountUsingTooltip
        {
            get
            {
                return HitInfo.MaxHitCount;
            }
        }
    }
}
