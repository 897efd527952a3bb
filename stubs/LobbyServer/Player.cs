// Stand-in for the game's lobby server: one player's state, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using Net.WWW.Model;
using Types;

namespace LobbyServer
{
    public class Player
    {
        public const int DeckCount = 3;
        public const int DeckSlots = 9;
        public const int MonsterStartSlot = 2;
        public const int SkillStartSlot = 6;
        public const int BatteryMax = 5;
        public const int EmptyCubeMax = 5;

        public long Pid;
        public string DeviceId;
        public SessionKey Session;
        public PlayerInfoModel Info;
        public List<DeckInfo> Decks = new List<DeckInfo>();
        public Dictionary<int, MonsterCapsuleModel> Monsters = new Dictionary<int, MonsterCapsuleModel>();
        public BatteryModel Battery;
        public EmptyCubeModel EmptyCube = new EmptyCubeModel { count = EmptyCubeMax, maxCount = EmptyCubeMax };
        public List<CubeModel> Cubes = new List<CubeModel>();
        public int ArenaPoint;
        public int BestArenaPoint;
        public Dictionary<int, bool> CompletedMissions = new Dictionary<int, bool>();
        public Dictionary<int, PeriodicMissionModel> PeriodicMissions = new Dictionary<int, PeriodicMissionModel>();
        public DailyRewardInfoModel DailyReward;
        public DynamicInfoModel Dynamic = new DynamicInfoModel();
        public DateTime AdsLastReceive = DateTime.MinValue;
        public List<ShopHistoryItem> Histories = new List<ShopHistoryItem>();
        public Dictionary<string, string> Links = new Dictionary<string, string>();
        public EloMatchType? QueuedFor;
        public MatchDetail Match;

        /// <summary>
        /// A new player is called "Summoner" and its id, holds a level 1 card of every card open
        /// at the orb level of no arena point and its summoners' skills, and has every deck full:
        /// the first summoner, then the monsters and the skills in turn, again from the first when
        /// the tables hold fewer cards than the deck has slots.
        /// </summary>
        public Player(long pid, string deviceId)
        {
            Pid = pid;
            DeviceId = deviceId;
            Info = new PlayerInfoModel
            {
                Nickname = "Summoner" + pid,
                UsingDeck = 1,
                NumericPlayerInfo = new NumericPlayerInfoModel { Level = 1 },
            };
            Battery = new BatteryModel { count = BatteryMax, maxCount = BatteryMax, lastReceive = DateTime.UtcNow };
            DailyReward = new DailyRewardInfoModel { oidAccount = pid, dtmUpdatedDaily = DateTime.UtcNow };

            int orbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(0);
            var summoners = Cards.Summoners(orbLevel);
            var monsters = Cards.Monsters(orbLevel);
            var skills = Cards.Skills(orbLevel);
            var summonerSkills = summoners.Select(id => StaticInfoManager.Instance.ActorInfos[id].SummonerSkillId);
            foreach (var id in monsters.Concat(skills).Concat(summonerSkills))
            {
                Monsters[id] = new MonsterCapsuleModel { Id = id, Level = 1 };
            }
            for (int deckNo = 1; deckNo <= DeckCount; ++deckNo)
            {
                var deck = new DeckInfo { DeckNo = deckNo, SlotData = new Dictionary<int, int> { [1] = summoners[0] } };
                for (int slot = MonsterStartSlot; slot < SkillStartSlot; ++slot) deck.SlotData[slot] = monsters[(slot - MonsterStartSlot) % monsters.Count];
                for (int slot = SkillStartSlot; slot <= DeckSlots; ++slot) deck.SlotData[slot] = skills[(slot - SkillStartSlot) % skills.Count];
                SetDeckSlots(deck, deck.SlotData);
                Decks.Add(deck);
            }
        }

        public NumericPlayerInfoModel Numeric => Info.NumericPlayerInfo;

        public DeckInfo GetDeck(int deckNo)
        {
            return deckNo >= 1 && deckNo <= Decks.Count ? Decks[deckNo - 1] : null;
        }

        public static void SetDeckSlots(DeckInfo deck, Dictionary<int, int> slotData)
        {
            deck.SlotData = slotData;
            deck.MonsterIds = slotData.Where(s => s.Key > 1 && s.Value != 0).OrderBy(s => s.Key).Select(s => s.Value).ToList();
        }

        /// <summary>
        /// One battery comes back each charge interval of the game's table since the last one, up
        /// to the maximum.
        /// </summary>
        public void RefillBattery(DateTime now)
        {
            int interval = StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond;
            if (Battery.count >= Battery.maxCount)
            {
                Battery.lastReceive = now;
                return;
            }

            int refills = (int)((now - Battery.lastReceive).TotalSeconds / interval);
            if (refills <= 0) return;

            Battery.count = Math.Min(Battery.maxCount, Battery.count + refills);
            Battery.lastReceive = Battery.lastReceive.AddSeconds(refills * interval);
        }

        /// <summary>
        /// Exp counts toward the next level of the account level table; reaching it spends it and
        /// raises the level.
        /// </summary>
        public void AddExp(int exp)
        {
            var table = StaticInfoManager.Instance.GameLogicInfo.AccountLevelTable;
            Numeric.Exp += exp;
            for (var next = table.Find(x => x.Level == Numeric.Level + 1); next != null && Numeric.Exp >= next.Exp; next = table.Find(x => x.Level == Numeric.Level + 1))
            {
                Numeric.Exp -= next.Exp;
                Numeric.Level++;
            }
        }

        public PeriodicMissionModel GetPeriodicMission(int id)
        {
            PeriodicMissionModel mission;
            if (!PeriodicMissions.TryGetValue(id, out mission))
            {
                mission = new PeriodicMissionModel { id = id, lastReceive = DateTime.UtcNow };
                PeriodicMissions.Add(id, mission);
            }
            return mission;
        }

        /// <summary>
        /// The periodic mission of the table's first row of that type.
        /// </summary>
        public PeriodicMissionModel GetPeriodicMission(PeriodMissionType type)
        {
            return GetPeriodicMission(StaticInfoManager.Instance.PeriodicMissionInfos.GetList().First(m => m.Type == type).Id);
        }

        public MatchPlayer ToMatchPlayer()
        {
            return new MatchPlayer
            {
                pid = Pid,
                nickname = Info.Nickname,
                elo = ArenaPoint,
                summonerId = Info.SummonerId,
                country = Info.Country,
            };
        }
    }
}
