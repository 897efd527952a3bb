/*
 * Serializable container for VIP gift amounts of elixir, gold and jewel, nested under one Vip
 * field.
 */
using System;

namespace Common.StaticData.MetaSystem
{
    [Serializable]
    public class VipInfo
    {
        [Serializable]
        public class VipInfoData
        {
            public int GiftElixir;
            public int GiftGold;
            public int GiftJewel;
        }

        public VipInfoData Vip;
    }
}
