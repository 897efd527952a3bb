// Stand-in for the game's lobby server: one player's state, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Net.WWW.Model;
using Types;

namespace LobbyServer
{
    public class Player
    {
        public const int DeckCount = 3;
        public const int DeckSlots = 9;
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

        public Player(long pid, string deviceId)
        {
            Pid = pid;
            DeviceId = deviceId;
            Info = new PlayerInfoModel
            {
                Nickname = string.Empty,
                UsingDeck = 1,
                NumericPlayerInfo = new NumericPlayerInfoModel { Level = 1 },
            };
            Battery = new BatteryModel { count = BatteryMax, maxCount = BatteryMax, lastReceive = DateTime.UtcNow };
            DailyReward = new DailyRewardInfoModel { oidAccount = pid, dtmUpdatedDaily = DateTime.UtcNow };
            for (int deckNo = 1; deckNo <= DeckCount; ++deckNo)
            {
                var deck = new DeckInfo { DeckNo = deckNo, SlotData = new Dictionary<int, int>() };
                for (int slot = 1; slot <= DeckSlots; ++slot) deck.SlotData[slot] = 0;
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
