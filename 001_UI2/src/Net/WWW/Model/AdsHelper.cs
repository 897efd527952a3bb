/*
 * Counts how many ad rewards can be claimed from the last receive time, and defines the response
 * shapes for ad status and ad reward.
 */
using System;
using Common.StaticData;
using Common.StaticInfo;

namespace Net.WWW.Model {
    public class AdsHelper {
        public static int CalculateRewardableCount(DateTime lastReceive) {
            // MinValue is the models' default and means no earlier claim, which allows exactly
            // one.
            if (lastReceive == DateTime.MinValue) return 1;

            AdsRewardInfo rewardInfo = StaticInfoManager.Instance.AdsRewardInfos[1];
            int elapsedSeconds = (int)(DateTime.UtcNow - lastReceive).TotalSeconds;

            // Whole refill intervals elapsed, capped at the accumulate count. For example, 7200 s
            // elapsed with a 3600 s interval gives 2.
            return Math.Min(elapsedSeconds / rewardInfo.RefillInterval, rewardInfo.AccumulateCount);
        }
    }
    [Serializable]   
    public class StatusAdsModel : DefaultResponseModel {
        public DateTime LastReceive = DateTime.MinValue;
    }
    
    [Serializable]
    public class RewardAdsModel : DefaultResponseModel {
        public NumericPlayerInfoModel NumericPlayerInfo;
        public DateTime LastReceive = DateTime.MinValue;
    }
}
