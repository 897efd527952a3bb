// Stand-in for the game's lobby server: plain HTTP on 127.0.0.1, answering the lobby's requests
// in the shape of Net.WWW.Model and keeping every player's state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Common.StaticData.Mission;
using Common.StaticData.Shop;
using Common.StaticInfo;
using Common.Types;
using Net.WWW;
using Net.WWW.Information;
using Net.WWW.Model;
using Net.WWW.Model.Ranking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Types;

namespace LobbyServer
{
    public class LobbyServer
    {
        public const string VersionInfoPath = "/versions/version_info.json";
        public const string CheckPath = "/check";
        private static readonly TimeSpan SessionLifetime = TimeSpan.FromHours(1);
        private static readonly TimeSpan MatchLifetime = TimeSpan.FromMinutes(30);

        private delegate DefaultResponseModel PlayerApi(Player player, JObject body, string[] args);

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _gameServerAddress;
        private readonly object _lock = new object();
        private readonly Dictionary<long, Player> _players = new Dictionary<long, Player>();
        private readonly Dictionary<string, PlayerApi> _playerApis;
        private readonly HashSet<string> _receipts = new HashSet<string>();
        private readonly Random _random = new Random();
        private long _lastPid;

        public LobbyServer(int port, string gameServerAddress)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            _gameServerAddress = gameServerAddress;
            _listener.Prefixes.Add(BaseUrl + "/");
            _playerApis = new Dictionary<string, PlayerApi>
            {
                { RestfulAPI.Lobby.GetSingleServer, (p, b, a) => new SingleServerModel { ServerUrl = _gameServerAddress } },
                { RestfulAPI.Lobby.PlayerInfo, (p, b, a) => PlayerInfo(p) },
                { RestfulAPI.Lobby.ChangeNick, ChangeNick },
                { RestfulAPI.Lobby.UpdateDeck, UpdateDeck },
                { RestfulAPI.Lobby.UpdateAllDeck, UpdateAllDeck },
                { RestfulAPI.Lobby.SwapDeck, SwapDeck },
                { RestfulAPI.Lobby.DeleteDeck, DeleteDeck },
                { RestfulAPI.Lobby.UpdateCurrentDeck, UpdateCurrentDeck },
                { RestfulAPI.Lobby.OpenCube, OpenCube },
                { RestfulAPI.Lobby.MakeCube, MakeCube },
                { RestfulAPI.Lobby.RefreshBattery, (p, b, a) => RefreshBattery(p) },
                { RestfulAPI.Lobby.MonsterLevelUp, LevelUp },
                { RestfulAPI.Lobby.SummonerSkillLevelUp, LevelUpSummonerSkill },
                { RestfulAPI.Lobby.CompleteMission, CompleteMission },
                { RestfulAPI.Lobby.RewardCompletedMission, RewardCompletedMission },
                { RestfulAPI.Lobby.RefreshPeriodicMission, (p, b, a) => p.GetPeriodicMission(int.Parse(a[1])) },
                { RestfulAPI.Lobby.RewardPeriodicMission, RewardPeriodicMission },
                { RestfulAPI.Lobby.ShopList, (p, b, a) => new ShopListResponseModel { List = ShopList(), Histories = p.Histories } },
                { RestfulAPI.Lobby.ShopBuy, (p, b, a) => ShopBuy(p, int.Parse(a[1]), (PaymentType)(int)b["paymentType"]) },
                { RestfulAPI.Lobby.ShopCashBuy, ShopCashBuy },
                { RestfulAPI.Lobby.StatusAds, (p, b, a) => new StatusAdsModel { LastReceive = p.AdsLastReceive } },
                { RestfulAPI.Lobby.RewardAds, RewardAds },
                { RestfulAPI.Lobby.LinkGooglePlay, (p, b, a) => Link(p, b, "google") },
                { RestfulAPI.Lobby.LinkGameCenter, (p, b, a) => Link(p, b, "gamecenter") },
                { RestfulAPI.Lobby.RefreshTierLeague, (p, b, a) => new RewardTierLeagueRankingModel { Elo = p.ArenaPoint } },
                { RestfulAPI.Lobby.ReceiveVipGift, ReceiveVipGift },
                { RestfulAPI.Lobby.PlayerProfile, PlayerProfile },
                { RestfulAPI.Lobby.SubmitFeedback, (p, b, a) => new DefaultResponseModel() },
                { RestfulAPI.Lobby.EnqueuePlayer, EnqueuePlayer },
                { RestfulAPI.Lobby.DequeuePlayer, DequeuePlayer },
                { RestfulAPI.Lobby.MakeMatchOrGet, MakeMatchOrGet },
            };
        }

        public string BaseUrl { get; }

        public void Start()
        {
            StaticInfoManager.Instance.Init("static_data/common:");
            _listener.Start();
            Task.Run(Listen);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                Serve(context);
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            var path = "/" + context.Request.Url.AbsolutePath.TrimStart('/');
            object reply;
            Exception failure = null;
            lock (_lock)
            {
                try
                {
                    reply = Answer(path, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body));
                }
                catch (Exception e)
                {
                    reply = null;
                    failure = e;
                    Console.Error.WriteLine(path + ": " + e.Message);
                }
            }

            var response = context.Response;
            if (failure != null)
            {
                response.StatusCode = 500;
            }
            else if (reply == null)
            {
                response.StatusCode = 404;
            }
            else
            {
                var bytes = reply as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                response.ContentType = reply is byte[] ? "application/octet-stream" : "application/json";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            response.Close();
        }

        private object Answer(string path, JObject body)
        {
            if (path == VersionInfoPath) return VersionInfos();
            if (path.StartsWith(Bundles.Prefix)) return Bundles.Answer(path.Substring(Bundles.Prefix.Length));
            if (path == CheckPath) return new CheckInfo { CheckState = Check.Read().CheckState };
            if (path == RestfulAPI.Lobby.Login) return Login(body);
            if (path == MatchEnd.Path) return MatchEnd.Answer(_players.Values, body);
            if (Match(RestfulAPI.Lobby.ListTierLeague, path) != null) return TierLeague();

            foreach (var api in _playerApis)
            {
                var args = Match(api.Key, path);
                if (args == null) continue;

                Player player;
                if (!_players.TryGetValue(long.Parse(args[0]), out player) || player.Session == null
                    || player.Session.Key != (string)body["sessionKey"] || player.Session.TimeStamp < DateTime.UtcNow)
                {
                    return Error<DefaultResponseModel>(LobbyErrors.InvalidSession, "invalid session");
                }
                return api.Value(player, body, args);
            }
            return null;
        }

        /// <summary>
        /// Gives the values of the template's {n} segments, or null when the path doesn't fit.
        /// Literal segments compare without case, as the lobby writes "/Player" in one path.
        /// </summary>
        private static string[] Match(string template, string path)
        {
            var expected = template.Trim('/').Split('/');
            var actual = path.Trim('/').Split('/');
            if (expected.Length != actual.Length) return null;

            var args = new List<string>();
            for (int i = 0; i < expected.Length; ++i)
            {
                if (expected[i].StartsWith("{")) args.Add(actual[i]);
                else if (!string.Equals(expected[i], actual[i], StringComparison.OrdinalIgnoreCase)) return null;
            }
            return args.ToArray();
        }

        private static T Error<T>(LobbyErrors error, string text) where T : DefaultResponseModel, new()
        {
            return new T { ErrorCode = error, ErrorText = text };
        }

        private List<VersionInfo> VersionInfos()
        {
            return new List<VersionInfo>
            {
                new VersionInfo
                {
                    Platform = "android",
                    Versions = Check.Read().Versions,
                    Url = BaseUrl,
                    AssetBundleUrl = BaseUrl + "/bundles",
                    CheckUrl = BaseUrl + CheckPath,
                },
            };
        }

        /// <summary>
        /// A login with no device id makes a new player and sends back the id made for it; a
        /// known or new device id keeps its player. Every login gets a fresh session key.
        /// </summary>
        private LoginResultModel Login(JObject body)
        {
            var deviceId = (string)body["deviceId"];
            string madeDeviceId = null;
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = madeDeviceId = Guid.NewGuid().ToString("N");
            }

            var player = _players.Values.FirstOrDefault(p => p.DeviceId == deviceId);
            if (player == null)
            {
                player = new Player(++_lastPid, deviceId);
                _players.Add(player.Pid, player);
            }

            if (body["Nickname"] != null) player.Info.Nickname = (string)body["Nickname"];
            if (body["timezone"] != null) player.Info.Timezone = (int)body["timezone"];
            if (body["country"] != null) player.Info.Country = (string)body["country"];

            player.Session = new SessionKey { Key = Guid.NewGuid().ToString("N"), TimeStamp = DateTime.UtcNow + SessionLifetime };
            return new LoginResultModel { oidAccount = player.Pid, deviceId = madeDeviceId, sessionKey = player.Session };
        }

        private LoginInfoModel PlayerInfo(Player p)
        {
            p.RefillBattery(DateTime.UtcNow);
            return new LoginInfoModel
            {
                PlayerInfo = p.Info,
                DynamicInfo = p.Dynamic,
                MonsterList = p.Monsters.Values.ToList(),
                DeckList = p.Decks,
                DailyRewardInfo = p.DailyReward,
                Battery = p.Battery,
                EmptyCube = p.EmptyCube,
                Achievement = new AchievementModel { numLevel = p.Numeric.Level, numElo = p.BestArenaPoint },
                Cubes = p.Cubes,
                ArenaPoint = p.ArenaPoint,
                BestArenaPoint = p.BestArenaPoint,
                CompletedMissions = p.CompletedMissions,
                PeriodicMissions = p.PeriodicMissions.Values.ToList(),
            };
        }

        private DefaultResponseModel ChangeNick(Player p, JObject body, string[] args)
        {
            var nick = (string)body["Nick"];
            if (string.IsNullOrWhiteSpace(nick) || _players.Values.Any(o => o != p && o.Info.Nickname == nick))
            {
                var error = Error<ChangeNicknameModel>(LobbyErrors.InvalidNickname, "nickname refused");
                error.Nick = p.Info.Nickname;
                return error;
            }

            p.Info.Nickname = nick;
            return new ChangeNicknameModel { Nick = nick };
        }

        private DefaultResponseModel UpdateDeck(Player p, JObject body, string[] args)
        {
            var deck = p.GetDeck(int.Parse(args[1]));
            var slot = (int)body["SlotIndex"];
            if (deck == null || !deck.SlotData.ContainsKey(slot)) return Error<DefaultResponseModel>(LobbyErrors.InternalError, "no such deck slot");

            var slots = new Dictionary<int, int>(deck.SlotData) { [slot] = (int)body["MonsterId"] };
            Player.SetDeckSlots(deck, slots);
            return new DefaultResponseModel();
        }

        private DefaultResponseModel UpdateAllDeck(Player p, JObject body, string[] args)
        {
            var deck = p.GetDeck(int.Parse(args[1]));
            var slots = body["MonsterList"]?.ToObject<Dictionary<int, int>>();
            if (deck == null || slots == null || slots.Keys.Any(k => k < 1 || k > Player.DeckSlots))
            {
                return Error<DefaultResponseModel>(LobbyErrors.InternalError, "bad deck");
            }

            Player.SetDeckSlots(deck, slots);
            return new DefaultResponseModel();
        }

        private DefaultResponseModel SwapDeck(Player p, JObject body, string[] args)
        {
            var deck = p.GetDeck(int.Parse(args[1]));
            int slot1 = (int)body["slot1"], slot2 = (int)body["slot2"];
            if (deck == null || !deck.SlotData.ContainsKey(slot1) || !deck.SlotData.ContainsKey(slot2))
            {
                return Error<DefaultResponseModel>(LobbyErrors.InternalError, "no such deck slot");
            }

            var slots = new Dictionary<int, int>(deck.SlotData) { [slot1] = deck.SlotData[slot2], [slot2] = deck.SlotData[slot1] };
            Player.SetDeckSlots(deck, slots);
            return new DefaultResponseModel();
        }

        private DefaultResponseModel DeleteDeck(Player p, JObject body, string[] args)
        {
            var deck = p.GetDeck(int.Parse(args[1]));
            if (deck == null) return Error<DefaultResponseModel>(LobbyErrors.InternalError, "no such deck");

            Player.SetDeckSlots(deck, deck.SlotData.ToDictionary(s => s.Key, s => s.Key == 1 ? s.Value : 0));
            return new DefaultResponseModel();
        }

        private DefaultResponseModel UpdateCurrentDeck(Player p, JObject body, string[] args)
        {
            var deckNo = int.Parse(args[1]);
            if (p.GetDeck(deckNo) == null) return Error<DefaultResponseModel>(LobbyErrors.InternalError, "no such deck");

            p.Info.UsingDeck = deckNo;
            return new DefaultResponseModel();
        }

        /// <summary>
        /// Opens the oldest cube: its cards are drawn as the orb row of its grade and level says,
        /// and join the player's cards; a card new to the player comes at level 1.
        /// </summary>
        private DefaultResponseModel OpenCube(Player p, JObject body, string[] args)
        {
            if (p.Cubes.Count == 0) return Error<OpenCubeResultModel>(LobbyErrors.InternalError, "no cube to open");

            var cube = p.Cubes[0];
            var orb = StaticInfoManager.Instance.OrbInfos.GetList().First(o => o.Arena == cube.Level && o.ConsumeGrade == cube.Grade);
            p.Cubes.RemoveAt(0);
            var rewards = new List<MonsterCapsuleModel>();
            foreach (var card in Cards.Draw(orb, _random).GroupBy(id => id))
            {
                MonsterCapsuleModel owned;
                if (!p.Monsters.TryGetValue(card.Key, out owned))
                {
                    owned = p.Monsters[card.Key] = new MonsterCapsuleModel { Id = card.Key, Level = 1 };
                }
                owned.Count += card.Count();
                rewards.Add(new MonsterCapsuleModel { Id = card.Key, Level = owned.Level, Count = card.Count() });
            }
            return new OpenCubeResultModel
            {
                Type = CubeType.Random,
                Grade = cube.Grade,
                Level = cube.Level,
                RewardList = rewards,
            };
        }

        /// <summary>
        /// Making a cube at a level of the making table takes an empty cube, a battery and the
        /// level's gold and elixir; its grade is drawn by the level's chances, and it holds the
        /// cards of the player's orb level. With isUseJewel what is missing is paid in jewels as
        /// the craft screen counts them.
        /// </summary>
        private DefaultResponseModel MakeCube(Player p, JObject body, string[] args)
        {
            var level = (int)body["amountLevel"];
            var useJewel = (bool)body["isUseJewel"];
            var now = DateTime.UtcNow;
            p.RefillBattery(now);

            var rows = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos.Where(x => x.Level == level).ToList();
            if (rows.Count == 0) return Error<MakeCubeResultModel>(LobbyErrors.InternalError, "no such cube level");

            var numerics = StaticInfoManager.Instance.GameLogicInfo.Numerics;
            int missingGold = Math.Max(0, rows[0].Gold - p.Numeric.Gold), missingElixir = Math.Max(0, rows[0].Elixir - p.Numeric.Elixir);
            var jewel = (p.EmptyCube.count > 0 ? 0 : numerics.EmptyCubeJewelCost) + (p.Battery.count > 0 ? 0 : BatteryJewelCost(p, now))
                + Jewels(missingGold, numerics.GoldJewelExchange) + Jewels(missingElixir, numerics.ElixirJewelExchange);
            if (jewel > 0 && !useJewel)
            {
                var error = missingGold > 0 ? LobbyErrors.NotEnoughGold : missingElixir > 0 ? LobbyErrors.NotEnoughElixir
                    : p.Battery.count == 0 ? LobbyErrors.NotEnoughBattery : LobbyErrors.InternalError;
                return Error<MakeCubeResultModel>(error, "not enough to make a cube");
            }
            if (jewel > p.Numeric.Jewel) return Error<MakeCubeResultModel>(LobbyErrors.InternalError, "not enough jewel");

            p.Numeric.Jewel -= jewel;
            p.Numeric.Gold -= rows[0].Gold - missingGold;
            p.Numeric.Elixir -= rows[0].Elixir - missingElixir;
            p.Battery.count = Math.Max(0, p.Battery.count - 1);
            p.EmptyCube.count = Math.Max(0, p.EmptyCube.count - 1);
            var draw = _random.NextDouble() * rows.Sum(r => r.Probability);
            var grade = rows.First(r => (draw -= r.Probability) < 0 || r == rows.Last()).Grade;
            p.Cubes.Add(new CubeModel { Grade = grade, Level = StaticInfoManager.Instance.GetMysticOrbLevel(p.ArenaPoint) });

            var mission = p.GetPeriodicMission(PeriodMissionType.MakeCube);
            mission.completeCount++;
            return new MakeCubeResultModel
            {
                Result = grade,
                NumericPlayerInfo = p.Numeric,
                EmptyCubeCount = p.EmptyCube.count,
                PeriodicMission = mission,
            };
        }

        private BatteryModel RefreshBattery(Player p)
        {
            p.RefillBattery(DateTime.UtcNow);
            return new BatteryModel { count = p.Battery.count, maxCount = p.Battery.maxCount, lastReceive = p.Battery.lastReceive };
        }

        /// <summary>
        /// A level-up takes the cards and gold of the level-up table's row for the card's grade and
        /// level, and gives the row's exp; with isUseJewel the missing gold is paid in jewels at
        /// the table's rate.
        /// </summary>
        private DefaultResponseModel LevelUp(Player p, JObject body, string[] args)
        {
            var id = int.Parse(args[1]);
            MonsterCapsuleModel monster;
            if (!p.Monsters.TryGetValue(id, out monster)) return Error<MonsterLevelUpResult>(LobbyErrors.InternalError, "monster not owned");

            var info = StaticInfoManager.Instance.LevelUpInfo(Cards.Grade(id), monster.Level);
            if (info == null || monster.Count < info.MonsterCount) return Error<MonsterLevelUpResult>(LobbyErrors.InternalError, "not enough cards");
            if (!Spend(p, ref p.Numeric.Gold, info.Gold, StaticInfoManager.Instance.GameLogicInfo.Numerics.GoldJewelExchange, (bool)body["isUseJewel"]))
            {
                return Error<MonsterLevelUpResult>(LobbyErrors.NotEnoughGold, "not enough gold");
            }

            monster.Count -= info.MonsterCount;
            monster.Level++;
            p.AddExp(info.Exp);
            return LevelUpResult(p, id, monster, true);
        }

        /// <summary>
        /// A summoner skill takes the elixir of its level's row one deposit (PutElixir) at a time,
        /// as the skill's count, and rises a level once NeedElixir is in, while it is below the
        /// player's level; with isUseJewel a missing deposit is paid in jewels at the table's rate.
        /// </summary>
        private DefaultResponseModel LevelUpSummonerSkill(Player p, JObject body, string[] args)
        {
            var id = int.Parse(args[1]);
            MonsterCapsuleModel skill;
            var infos = StaticInfoManager.Instance.SummonerSkillLevelUpInfos;
            if (!p.Monsters.TryGetValue(id, out skill) || !infos.Exist(skill.Level) || skill.Level >= p.Numeric.Level)
            {
                return Error<MonsterLevelUpResult>(LobbyErrors.InternalError, "skill cannot rise");
            }

            var info = infos[skill.Level];
            if (!Spend(p, ref p.Numeric.Elixir, info.PutElixir, StaticInfoManager.Instance.GameLogicInfo.Numerics.ElixirJewelExchange, (bool)body["isUseJewel"]))
            {
                return Error<MonsterLevelUpResult>(LobbyErrors.NotEnoughElixir, "not enough elixir");
            }

            skill.Count += info.PutElixir;
            var isLevelUp = skill.Count >= info.NeedElixir;
            if (isLevelUp)
            {
                skill.Count -= info.NeedElixir;
                skill.Level++;
            }
            return LevelUpResult(p, id, skill, isLevelUp);
        }

        private static MonsterLevelUpResult LevelUpResult(Player p, int id, MonsterCapsuleModel card, bool isLevelUp)
        {
            return new MonsterLevelUpResult
            {
                MonsterId = id,
                MonsterCount = card.Count,
                MonsterLevel = card.Level,
                IsLevelUp = isLevelUp,
                NumericPlayerInfo = p.Numeric,
            };
        }

        /// <summary>
        /// Takes a cost out of a balance of the player's (gold or elixir); with useJewel what the
        /// balance lacks is paid in jewels at the exchange rate. False, with nothing taken, when
        /// the player can't pay.
        /// </summary>
        private static bool Spend(Player p, ref int balance, int cost, float rate, bool useJewel)
        {
            var missing = Math.Max(0, cost - balance);
            var jewel = Jewels(missing, rate);
            if (missing > 0 && (!useJewel || p.Numeric.Jewel < jewel)) return false;

            p.Numeric.Jewel -= jewel;
            balance -= cost - missing;
            return true;
        }

        /// <summary>
        /// The jewels for a missing amount at an exchange rate, rounded up as the client counts them.
        /// </summary>
        private static int Jewels(int missing, float rate)
        {
            return (int)Math.Ceiling(missing * rate);
        }

        /// <summary>
        /// A missing battery costs the jewels of the cost units left until the next charge, at
        /// least one unit, as the craft screen counts them.
        /// </summary>
        private static int BatteryJewelCost(Player p, DateTime now)
        {
            var numerics = StaticInfoManager.Instance.GameLogicInfo.Numerics;
            var left = (int)(p.Battery.lastReceive.AddSeconds(numerics.BatteryChargeIntervalSecond) - now).TotalSeconds;
            var units = (int)Math.Ceiling((float)left / Math.Max(1, numerics.BatteryJewelCostUnitSecond));
            return Math.Max(1, units) * numerics.BatteryJewelCostForUnit;
        }

        private DefaultResponseModel CompleteMission(Player p, JObject body, string[] args)
        {
            var id = int.Parse(args[1]);
            if (p.CompletedMissions.ContainsKey(id)) return Error<DefaultResponseModel>(LobbyErrors.InternalError, "mission already completed");

            p.CompletedMissions[id] = false;
            return new DefaultResponseModel();
        }

        /// <summary>
        /// Pays every completed, unrewarded mission its row of the mission reward table.
        /// </summary>
        private DefaultResponseModel RewardCompletedMission(Player p, JObject body, string[] args)
        {
            var ids = p.CompletedMissions.Where(m => !m.Value).Select(m => m.Key).ToList();
            var result = new RewardMissionModel { Ids = ids, NumericPlayerInfo = p.Numeric, Elo = p.ArenaPoint, Cubes = new List<RewardCubeModel>() };
            foreach (var id in ids)
            {
                p.CompletedMissions[id] = true;
                if (StaticInfoManager.Instance.MissionRewardInfos.Exist(id)) Pay(p, StaticInfoManager.Instance.MissionRewardInfos[id], result);
            }
            return result;
        }

        private static void Pay(Player p, MissionRewardInfo reward, RewardMissionModel result)
        {
            p.Numeric.Gold += reward.Gold;
            p.Numeric.Elixir += reward.Elixir;
            p.Numeric.Jewel += reward.Jewel;
            for (int i = 0; i < reward.CubeCount; ++i) p.Cubes.Add(new CubeModel { Grade = reward.CubeGrade, Level = reward.CubeLevel });
            if (reward.CubeCount > 0) result.Cubes.Add(new RewardCubeModel { grade = reward.CubeGrade, level = reward.CubeLevel, count = reward.CubeCount });
            if (reward.EmptyCube != 0) result.EmptyCube = p.EmptyCube.count += reward.EmptyCube;
            if (reward.Battery != 0) result.Battery = p.Battery.count += reward.Battery;
        }

        /// <summary>
        /// A periodic mission pays once its count reaches the table's RepeatCount: a match quest
        /// the complete reward of the player's orb level, a cube quest the mission reward that the
        /// cube reward table names for that level.
        /// </summary>
        private DefaultResponseModel RewardPeriodicMission(Player p, JObject body, string[] args)
        {
            var mission = p.GetPeriodicMission(int.Parse(args[1]));
            var info = StaticInfoManager.Instance.PeriodicMissionInfos[mission.id];
            if (mission.completeCount < info.RepeatCount) return Error<RewardMissionModel>(LobbyErrors.InternalError, "nothing to reward");

            mission.completeCount -= info.RepeatCount;
            mission.lastReceive = DateTime.UtcNow;
            var result = new RewardMissionModel
            {
                Ids = new List<int> { mission.id },
                NumericPlayerInfo = p.Numeric,
                Elo = p.ArenaPoint,
                PeriodicMission = mission,
                Cubes = new List<RewardCubeModel>(),
            };
            int orbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(p.ArenaPoint);
            if (info.Type == PeriodMissionType.MakeCube)
            {
                Pay(p, StaticInfoManager.Instance.MissionRewardInfos[StaticInfoManager.Instance.MakeCubeRewardInfos[orbLevel].MissionRewardId], result);
            }
            else
            {
                var reward = StaticInfoManager.Instance.GetCompleteEloMatchRewards(orbLevel);
                p.Numeric.Gold += reward.Gold;
                p.Numeric.Elixir += reward.Elixir;
            }
            return result;
        }

        private static IEnumerable<ProductInfo> Products => StaticInfoManager.Instance.ShopProductInfos.GetList();

        /// <summary>
        /// Every product of the design table, on the tab of what it gives: gold, elixir, jewels
        /// (sold for cash), or anything else on the event tab.
        /// </summary>
        private static List<ShopListItem> ShopList()
        {
            return Products.Select(product => new ShopListItem
            {
                Id = product.Id,
                ProductId = product.Id,
                Order = product.Id,
                Permanent = true,
                TabType = product.GoldAmount > 0 ? ShopTabType.Gold
                    : product.ElixirAmount > 0 ? ShopTabType.Elixir
                    : product.JewelAmount > 0 ? ShopTabType.Jewel
                    : ShopTabType.Event,
                Events = new List<int> { 0 },
                Description = product.Description?.Key,
            }).ToList();
        }

        private static DefaultResponseModel ShopBuy(Player p, int listId, PaymentType payType)
        {
            var product = Products.FirstOrDefault(x => x.Id == listId);
            if (product == null || payType == PaymentType.Cash || !product.UsablePayTypes.Contains(payType))
            {
                return Error<ShopBuyResponseModel>(LobbyErrors.InternalError, "not for sale this way");
            }

            switch (payType)
            {
                case PaymentType.Gold:
                    if (p.Numeric.Gold < product.GoldPrice) return Error<ShopBuyResponseModel>(LobbyErrors.NotEnoughGold, "not enough gold");
                    break;
                case PaymentType.Elixir:
                    if (p.Numeric.Elixir < product.ElixirPrice) return Error<ShopBuyResponseModel>(LobbyErrors.NotEnoughElixir, "not enough elixir");
                    break;
                default:
                    if (p.Numeric.Jewel < product.JewelPrice) return Error<ShopBuyResponseModel>(LobbyErrors.InternalError, "not enough jewel");
                    break;
            }

            var history = BuyableHistory(p, product);
            if (history == null) return Error<ShopBuyResponseModel>(LobbyErrors.InternalError, "buy limit reached");

            p.Numeric.Gold -= payType == PaymentType.Gold ? product.GoldPrice : 0;
            p.Numeric.Elixir -= payType == PaymentType.Elixir ? product.ElixirPrice : 0;
            p.Numeric.Jewel -= payType == PaymentType.Jewel ? product.JewelPrice : 0;
            return Grant(p, product, history);
        }

        /// <summary>
        /// A cash product is granted once per store receipt; no receipt means the store took no
        /// payment.
        /// </summary>
        private DefaultResponseModel ShopCashBuy(Player p, JObject body, string[] args)
        {
            var receipt = (string)body["receipt"];
            var product = Products.FirstOrDefault(x => x.Id == (int?)body["listId"]);
            if (string.IsNullOrEmpty(receipt) || _receipts.Contains(receipt)) return Error<ShopBuyResponseModel>(LobbyErrors.InternalError, "payment not received");
            if (product == null || !product.UsablePayTypes.Contains(PaymentType.Cash)) return Error<ShopBuyResponseModel>(LobbyErrors.InternalError, "not for sale for cash");

            var history = BuyableHistory(p, product);
            if (history == null) return Error<ShopBuyResponseModel>(LobbyErrors.InternalError, "buy limit reached");

            _receipts.Add(receipt);
            return Grant(p, product, history);
        }

        /// <summary>
        /// The player's history entry of the product, its count restarted when the period of the
        /// last buy has ended, by the shop's own rule; null when the limit is reached.
        /// </summary>
        private static ShopHistoryItem BuyableHistory(Player p, ProductInfo product)
        {
            var now = DateTime.UtcNow;
            var history = p.Histories.FirstOrDefault(h => h.numProductId == product.Id);
            if (!UI2.Lobby.Shop.Helper.CanBuy(now, product, history)) return null;

            if (history == null)
            {
                history = new ShopHistoryItem { numProductId = product.Id, dtmUpdated = now };
                p.Histories.Add(history);
            }
            else if (UI2.Lobby.Shop.Helper.IsBuyLimitCounterReset(now, product, history))
            {
                history.numBuyCount = 0;
            }
            return history;
        }

        private static ShopBuyResponseModel Grant(Player p, ProductInfo product, ShopHistoryItem history)
        {
            p.Numeric.Gold += product.GoldAmount;
            p.Numeric.Elixir += product.ElixirAmount;
            p.Numeric.Jewel += product.JewelAmount;
            for (int i = 0; i < product.CubeCount; ++i) p.Cubes.Add(new CubeModel { Grade = product.CubeGrade, Level = 1 });
            p.EmptyCube.count += product.EmptyCube;
            p.Battery.count += product.Battery;
            var etc = StaticInfoManager.Instance.EtcProductInfos[product.EtcId];
            if (etc?.Type == ShopEtcType.Vip)
            {
                p.Dynamic.vipExpire = (p.Dynamic.vipExpire > DateTime.UtcNow ? p.Dynamic.vipExpire : DateTime.UtcNow).AddDays(etc.IntValues[0]);
            }
            history.numBuyCount++;
            history.dtmUpdated = DateTime.UtcNow;

            return new ShopBuyResponseModel
            {
                ListId = product.Id,
                ProductId = product.Id,
                History = history,
                NumericPlayerInfo = p.Numeric,
                DynamicInfo = p.Dynamic,
                Battery = product.Battery != 0 ? p.Battery.count : -1,
                EmptyCube = product.EmptyCube != 0 ? p.EmptyCube.count : -1,
            };
        }

        /// <summary>
        /// An ad pays the elixir and jewels of its reward row while AdsHelper counts a reward due.
        /// </summary>
        private DefaultResponseModel RewardAds(Player p, JObject body, string[] args)
        {
            if (AdsHelper.CalculateRewardableCount(p.AdsLastReceive) <= 0) return Error<RewardAdsModel>(LobbyErrors.IntervalError, "no ad reward due");

            var reward = StaticInfoManager.Instance.AdsRewardInfos[(int)AdsRewardType.AdColony1];
            p.Numeric.Elixir += reward.MinElixir;
            p.Numeric.Jewel += reward.Jewel;
            p.AdsLastReceive = DateTime.UtcNow;
            return new RewardAdsModel { NumericPlayerInfo = p.Numeric, LastReceive = p.AdsLastReceive };
        }

        /// <summary>
        /// Links the social account to this player when no other player holds it; otherwise
        /// answers with the holder's device id and level so the client can offer to switch.
        /// </summary>
        private DefaultResponseModel Link(Player p, JObject body, string type)
        {
            var socialId = (string)body["playerId"];
            if (string.IsNullOrEmpty(socialId)) return Error<LinkSocialResultModel>(LobbyErrors.InternalError, "no social id");

            var holder = _players.Values.FirstOrDefault(o => o.Links.TryGetValue(type, out var id) && id == socialId);
            if (holder != null && holder != p)
            {
                return new LinkSocialResultModel { link = false, playerId = socialId, deviceId = holder.DeviceId, level = holder.Numeric.Level };
            }

            p.Links[type] = socialId;
            return new LinkSocialResultModel { link = true, playerId = socialId, deviceId = p.DeviceId, level = p.Numeric.Level };
        }

        /// <summary>
        /// A VIP player gets the gift of the VIP table once a day.
        /// </summary>
        private DefaultResponseModel ReceiveVipGift(Player p, JObject body, string[] args)
        {
            if (p.Dynamic.vipExpire <= DateTime.UtcNow) return Error<VipGiftModel>(LobbyErrors.InternalError, "not a vip");
            if (!p.DailyReward.IsResetDaily(p.Info.Timezone) && p.DailyReward.paidVip) return Error<VipGiftModel>(LobbyErrors.InternalError, "gift already received");

            var gift = StaticInfoManager.Instance.GetVipInfo().Vip;
            p.Numeric.Gold += gift.GiftGold;
            p.Numeric.Elixir += gift.GiftElixir;
            p.Numeric.Jewel += gift.GiftJewel;
            p.DailyReward.paidVip = true;
            p.DailyReward.dtmUpdatedDaily = DateTime.UtcNow;
            return new VipGiftModel { DailyReward = p.DailyReward, NumericPlayerInfo = p.Numeric };
        }

        /// <summary>
        /// The deck's cards' levels are keyed by card id, with the level of the summoner's skill,
        /// which the profile shows for the summoner.
        /// </summary>
        private DefaultResponseModel PlayerProfile(Player p, JObject body, string[] args)
        {
            Player other;
            if (!_players.TryGetValue(long.Parse(args[1]), out other)) return Error<PlayerProfileModel>(LobbyErrors.InternalError, "no such player");

            var deck = other.GetDeck(other.Info.UsingDeck);
            return new PlayerProfileModel
            {
                Nickname = other.Info.Nickname,
                Country = other.Info.Country,
                SummonerId = deck.SummonerId,
                ArenaPoint = other.ArenaPoint,
                AccountLevel = other.Numeric.Level,
                BestElo = other.BestArenaPoint,
                CurrentDeck = new ProfileDeckInfo
                {
                    MonsterIds = deck.MonsterIds,
                    SlotData = deck.SlotData,
                    LevelData = deck.SlotData.Values.Append(StaticInfoManager.Instance.ActorInfos[deck.SummonerId].SummonerSkillId).Distinct()
                        .ToDictionary(id => id, id => other.Monsters.TryGetValue(id, out var m) ? m.Level : 0),
                },
            };
        }

        /// <summary>
        /// Rows of nickname, country, arena point and player id, best first.
        /// </summary>
        private TierLeagueRankingModel TierLeague()
        {
            return new TierLeagueRankingModel
            {
                list = _players.Values.OrderByDescending(p => p.ArenaPoint)
                    .Select(p => new List<string> { p.Info.Nickname, p.Info.Country, p.ArenaPoint.ToString(), p.Pid.ToString() })
                    .ToList(),
            };
        }

        private DefaultResponseModel EnqueuePlayer(Player p, JObject body, string[] args)
        {
            EloMatchType type;
            if (!Enum.TryParse((string)body["KindMatch"], out type)) type = EloMatchType.Normal;

            p.Match = null;
            p.QueuedFor = type;
            return new EnqueuePlayerResult { matchType = type };
        }

        private DefaultResponseModel DequeuePlayer(Player p, JObject body, string[] args)
        {
            p.QueuedFor = null;
            if (p.Match != null) return new DequeuePlayerResult { status = EloMatchStatus.Matched, detail = p.Match };
            return new DequeuePlayerResult { status = EloMatchStatus.Canceled };
        }

        /// <summary>
        /// Gives the player's match, pairing two players queued for the same type on the way;
        /// Pending while queued alone, Canceled when not queued at all. A match stands, for
        /// reconnecting, until its timeout (Unix seconds).
        /// </summary>
        private DefaultResponseModel MakeMatchOrGet(Player p, JObject body, string[] args)
        {
            if (p.Match != null && p.Match.timeout < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) p.Match = null;
            if (p.Match == null && p.QueuedFor != null)
            {
                var other = _players.Values.FirstOrDefault(o => o != p && o.QueuedFor == p.QueuedFor);
                if (other == null) return new MakeMatchOrGetResult { status = EloMatchStatus.Pending };

                p.Match = other.Match = new MatchDetail
                {
                    token = Guid.NewGuid().ToString("N"),
                    matchType = p.QueuedFor.Value,
                    players = new[] { other.ToMatchPlayer(), p.ToMatchPlayer() },
                    serverEndPoint = _gameServerAddress,
                    timeout = DateTimeOffset.UtcNow.Add(MatchLifetime).ToUnixTimeSeconds(),
                    firstTurnPid = other.Pid,
                };
                p.QueuedFor = other.QueuedFor = null;
            }

            if (p.Match == null) return new MakeMatchOrGetResult { status = EloMatchStatus.Canceled };
            return new MakeMatchOrGetResult { status = EloMatchStatus.Matched, detail = p.Match };
        }
    }
}
