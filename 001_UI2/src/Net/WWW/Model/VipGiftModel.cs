/*
 * Response to claiming a VIP gift, returning refreshed daily reward info and player numbers.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class VipGiftModel : DefaultResponseModel {
        public DailyRewardInfoModel DailyReward;
        public NumericPlayerInfoModel NumericPlayerInfo;
    }
}
