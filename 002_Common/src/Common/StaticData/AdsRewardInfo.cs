/*
 * Ad reward settings for each entry, keyed by the Id inherited from IntegerKeyData.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class AdsRewardInfo : IntegerKeyData
    {
        public int RefillInterval;
        public int AccumulateCount;
        public int MinElixir;
        public int Jewel;
    }
}
