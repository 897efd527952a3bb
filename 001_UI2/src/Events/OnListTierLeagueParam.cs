/*
 * Event payload wrapping a TierLeagueRankingModel for the tier league list.
 */
using Net.WWW.Model.Ranking;

namespace Events
{
    public class OnListTierLeagueParam : EventParamType
    {
        public TierLeagueRankingModel Model;

        public OnListTierLeagueParam(TierLeagueRankingModel model)
        {
            Model = model;
        }
    }
}
