/*
 * Event payload wrapping the RewardAdsModel result of an ad reward.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnRewardAdsParam : EventParamType
    {
        public RewardAdsModel Result;

        public OnRewardAdsParam(RewardAdsModel result)
        {
            Result = result;
        }
    }
}
