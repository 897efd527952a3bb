/*
 * Event payload wrapping a RewardTierLeagueRankingModel for a tier league refresh.
 */
using Net.WWW.Model.Ranking;

namespace Events
{
    public class OnRefreshTierLeagueParam : EventParamType
    {
        public RewardTierLeagueRankingModel Model;

        public OnRefreshTierLeagueParam(RewardTierLeagueRankingModel model)
        {
            Model = model;
        }
    }
}
