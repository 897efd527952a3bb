// Stand-in for the game's lobby server: the end of a match it made, which the game server posts
// with the match's token and the winner's id. The lobby works it out once and answers each
// player's ArenaResult, which the game server hands on.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Newtonsoft.Json.Linq;

namespace LobbyServer
{
    public static class MatchEnd
    {
        public const string Path = "/match/end";
        public const int ArenaPointStep = 30;

        /// <summary>
        /// The results of the players of the token's match by id; none once the match has ended.
        /// </summary>
        public static Dictionary<long, ArenaResult> Answer(IEnumerable<Player> players, JObject body)
        {
            var token = (string)body["token"];
            var winner = (long)body["winner"];
            var results = new Dictionary<long, ArenaResult>();
            foreach (var p in players.Where(o => o.Match?.token == token))
            {
                p.Match = null;
                results[p.Pid] = p.Pid == winner ? Win(p) : Move(p, -ArenaPointStep);
            }
            return results;
        }

        /// <summary>
        /// A win pays the win reward of the orb level it was played at and counts toward the
        /// periodic mission of type WinELOMatch.
        /// </summary>
        private static ArenaResult Win(Player p)
        {
            var reward = StaticInfoManager.Instance.GetWinEloMatchRewards(StaticInfoManager.Instance.GetMysticOrbLevel(p.ArenaPoint));
            p.Numeric.Gold += reward.Gold;
            p.Numeric.Elixir += reward.Elixir;
            p.GetPeriodicMission(PeriodMissionType.WinELOMatch).completeCount++;

            var result = Move(p, ArenaPointStep);
            result.RewardGold = reward.Gold;
            result.RewardElixir = reward.Elixir;
            return result;
        }

        /// <summary>
        /// The arena point moves by the step, never below 0, and the best is kept; the elo, orb
        /// level and tier entry missions that it reaches are completed for the player to claim.
        /// </summary>
        private static ArenaResult Move(Player p, int step)
        {
            int before = p.ArenaPoint;
            p.ArenaPoint = Math.Max(0, p.ArenaPoint + step);
            p.BestArenaPoint = Math.Max(p.BestArenaPoint, p.ArenaPoint);

            var orbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(p.ArenaPoint);
            var grade = StaticInfoManager.Instance.GetTierLeagueGrade(p.ArenaPoint);
            var entries = StaticInfoManager.Instance.GetNewTierEnterRewardInfo();
            var reached = StaticInfoManager.Instance.GetEloAchievementMissionInfo().MissionInfos.Where(m => m.MinEloPoint <= p.ArenaPoint).Select(m => m.MissionRewardId)
                .Concat(entries.MysticOrbLevelEnterMissions.Where(m => m.Level <= orbLevel).Select(m => m.MissionRewardId))
                .Concat(entries.TierLeageEnterMissions.Where(m => m.Grade <= grade).Select(m => m.MissionRewardId));
            foreach (var id in reached)
            {
                p.CompletedMissions.TryAdd(id, false);
            }
            return new ArenaResult { EloDelta = p.ArenaPoint - before };
        }
    }
}
