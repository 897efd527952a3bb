// Stand-in for the game's lobby server: the cards of the design tables that a player can hold.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;

namespace LobbyServer
{
    /// <summary>
    /// The cards open at an orb level: the usable, shown summoners and monsters of the actor table
    /// and skills of the skill table. The summoners' own skills are no cards of their own: they
    /// rise with elixir.
    /// </summary>
    public static class Cards
    {
        public static List<int> Summoners(int orbLevel)
        {
            return Actors(ActorType.Summoner, orbLevel);
        }

        public static List<int> Monsters(int orbLevel)
        {
            return Actors(ActorType.Monster, orbLevel);
        }

        public static List<int> Skills(int orbLevel)
        {
            var summonerSkills = StaticInfoManager.Instance.ActorInfos.GetList().Select(a => a.SummonerSkillId).ToList();
            return StaticInfoManager.Instance.SkillInfos.GetList()
                .Where(s => !s.IsHide && s.IsUsable && s.MinimumArena <= orbLevel && !summonerSkills.Contains(s.Id))
                .Select(s => s.Id).OrderBy(id => id).ToList();
        }

        public static MonsterGrade Grade(int id)
        {
            var actors = StaticInfoManager.Instance.ActorInfos;
            return actors.Exist(id) ? actors[id].MonsterGrade : StaticInfoManager.Instance.SkillInfos[id].SkillGrade;
        }

        /// <summary>
        /// A cube's cards, as its orb row says: the row's count of rare, epic and legendary cards,
        /// and common cards for the rest of its total, each drawn among the cards of that grade
        /// open at the row's orb level.
        /// </summary>
        public static List<int> Draw(OrbInfo orb, Random random)
        {
            var pool = Monsters(orb.Arena).Concat(Skills(orb.Arena)).ToList();
            var counts = new Dictionary<MonsterGrade, int>
            {
                [MonsterGrade.Rare] = orb.RareCount,
                [MonsterGrade.Epic] = orb.EpicCount,
                [MonsterGrade.Legendary] = orb.LegendaryCount,
            };
            counts[MonsterGrade.Common] = orb.TotalNumCard - counts.Values.Sum();

            var cards = new List<int>();
            foreach (var count in counts)
            {
                var ofGrade = pool.Where(id => Grade(id) == count.Key).ToList();
                for (int i = 0; i < count.Value; ++i) cards.Add(ofGrade[random.Next(ofGrade.Count)]);
            }
            return cards;
        }

        private static List<int> Actors(ActorType type, int orbLevel)
        {
            return StaticInfoManager.Instance.ActorInfos.GetList()
                .Where(a => a.Type == type && !a.IsHide && a.IsUsable && a.MinimumArena <= orbLevel)
                .Select(a => a.Id).OrderBy(id => id).ToList();
        }
    }
}
