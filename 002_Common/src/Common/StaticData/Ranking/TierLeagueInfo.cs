/*
 * League configuration data made of a start time and a period in minutes, Elo thresholds mapped to
 * grades, and per-grade rewards with an Elo value to migrate to. TierLeagueInfo only groups these
 * parts and enforces no lookup or ordering.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.Ranking
{
    [Serializable]
    public class TierLeagueInfoData
    {
        public DateTime StartTime;
        public Int32 PeriodMins;
    }

    [Serializable]
    public class TierLeagueGradeInfo
    {
        public Int32 Elo;
        public ConsumeGrade Grade;
    }

    [Serializable]
    public class TierLeagueRewardInfo
    {
        public ConsumeGrade Grade;
        public Int32 RewardId;
        public Int32 MigrateElo;
    }

    [Serializable]
    public class TierLeagueInfo
    {
        public TierLeagueInfoData LeagueInfo;
        public List<TierLeagueGradeInfo> Grades;
        public List<TierLeagueRewardInfo> Rewards;
    }
}
