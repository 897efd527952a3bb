/*
 * Tier league ranking list, a reward result with elo and completed mission, and a weekly league
 * season's start and end.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model.Ranking {
    [Serializable]
    public class TierLeagueRankingModel : DefaultResponseModel {
        /// <summary>
        /// Each row is an inner list of strings rather than a typed record.
        /// </summary>
        public List<List<string>> list;
    }

    [Serializable]
    public class RewardTierLeagueRankingModel : DefaultResponseModel {
        public int Elo;
        public CompletedMissionModel CompletedMission;
    }

    public class WeeklyLeagueModel {
        public int season;
        public DateTime start;
        public DateTime end;
    }
}
