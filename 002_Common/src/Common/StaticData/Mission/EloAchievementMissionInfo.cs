/*
 * Serializable table of Elo mission rewards; each entry pairs a minimum Elo point with a mission
 * reward id.
 */
using System;
using System.Collections.Generic;

namespace Common.StaticData.Mission
{
    [Serializable]
    public class EloAchievementMissionInfo
    {
        [Serializable]
        public class MissionInfo
        {
            public int MinEloPoint;
            public int MissionRewardId;
        }

        public List<MissionInfo> MissionInfos;
    }
}
