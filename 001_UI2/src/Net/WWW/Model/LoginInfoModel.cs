/*
 * Login response that gathers, in one object, the player profile, dynamic info, monsters, decks,
 * daily reward, battery, empty cubes, achievements, cubes, arena points, missions and weekly
 * league.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model {
    [Serializable]
    public class LoginInfoModel : DefaultResponseModel {
        public PlayerInfoModel PlayerInfo;
        public DynamicInfoModel DynamicInfo;
        /// <summary>
        /// This list takes the place of MonsterCapsuleListModel, which is marked deprecated in its
        /// favor.
        /// </summary>
        public List<MonsterCapsuleModel> MonsterList;
        public List<DeckInfo> DeckList;
        public DailyRewardInfoModel DailyRewardInfo;
        public BatteryModel Battery;
        public EmptyCubeModel EmptyCube;
        public AchievementModel Achievement;
        public List<CubeModel> Cubes;
        public int ArenaPoint;
        public int BestArenaPoint;
        public Dictionary<int, bool> CompletedMissions;
        public List<PeriodicMissionModel> PeriodicMissions;
        public Ranking.WeeklyLeagueModel WeeklyLeague;
    }
}
