/*
 * Event payload wrapping the RewardMissionModel result of claiming a completed mission's reward.
 */
using Net.WWW.Model;

namespace Events
{
    public class OnRewardCompletedMissionParam : EventParamType
    {
        public RewardMissionModel Result;

        public OnRewardCompletedMissionParam(RewardMissionModel result)
        {
            Result = result;
        }
    }
}
