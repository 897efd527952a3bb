/*
 * Runs the client's entry from the lobby into an arena end to end against local servers. Each test
 * starts a game server process, a Relay in front of it, and an in-process LobbyServer that hands
 * out the relay's address, all on free ports. SceneManager.sceneLoaded is hooked so that the Lobby
 * scene gets a MatchController plus an optional per-test hook, and every other scene gets the
 * arena stage. A test enters the lobby through Host, triggers one entry point (PvP matching, the
 * training room, an AI match row, or the first tutorial), then uses ArenaOpensWith to wait for the
 * expected request and the room that answers it. Dispose stops the servers, clears static state
 * the client left set, and resets the engine loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Common.Locale;
using Common.StaticInfo;
using Common.Types;
using Common.Utility;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Events;
using Google.Protobuf;
using Net;
using Newtonsoft.Json.Linq;
using Notification;
using UI2.InGame.View;
using UI2.Lobby.Battle;
using UI2.Lobby.Battle.View;
using UI2.Lobby.Common;
using UI2.Lobby.Deck;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.LiveLoop;
using static Game.Tests.LobbyScreenTests;
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's entries to the arena, from the start that Host makes against the stand-in lobby
    /// and game servers. The lobby hands out a relay in front of the game server, which keeps every
    /// message that passes either way.
    /// </summary>
    public class ArenaEntryTests : IDisposable
    {
        private readonly Process _gameServer;
        private readonly Relay _relay;
        private readonly LobbyServer.LobbyServer _lobby;
        /// <summary>
        /// An optional hook run each time the Lobby scene is built, after its MatchController
        /// exists. Only the tutorial test sets it.
        /// </summary>
        private Action _lobbySceneLoaded;

        public ArenaEntryTests()
        {
            // EngineLoop is reset both here and in Dispose, so each test starts from a reset loop
            // whatever the previous test left behind.
            EngineLoop.Reset();
            // Ports are picked before anything binds them. The game server is given the lobby's
            // address before the lobby has started.
            int gameServerPort = FreePort();
            int lobbyPort = FreePort();
            _gameServer = StartGameServer(gameServerPort, "127.0.0.1:" + lobbyPort);
            // The relay forwards to the game server, and the lobby gives clients the relay's
            // address. As a result, every message between the client and the game server passes
            // through the relay and is kept.
            _relay = new Relay(gameServerPort);
            _lobby = new LobbyServer.LobbyServer(lobbyPort, "127.0.0.1:" + _relay.Port);
            _lobby.Start();
            // This is subscribed before any scene loads, so the scenes that Host loads are filled
            // in as they arrive.
            SceneManager.sceneLoaded += BuildScene;
        }

        public void Dispose()
        {
            // The lobby is stopped first, then the relay's listener, then the game server process.
            _lobby.Stop();
            _relay.Dispose();
            _gameServer.Kill();
            _gameServer.Dispose();
            // Static state the client set while running is put back here. BundleManager's private
            // static _bundleService is cleared by reflection, and the StaticInfoManager,
            // MonoStaticInfoManager and LocaleManager instances are reset.
            FileUtil.BundleService = null;
            Notifier.LocalTimezone = -99;
            typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ResetInstances(typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager));
            EngineLoop.Reset();
        }

        /// <summary>
        /// What the scenes hold: the lobby its match controller, the arena its stage.
        /// </summary>
        private void BuildScene(Scene scene, LoadSceneMode mode)
        {
            // Any scene not named Lobby gets the arena stage, whichever scene it is.
            if (scene.name == "Lobby")
            {
                new GameObject("MatchController").AddComponent<MatchController>();
                // This runs after MatchController is added, which lets a test add its own objects
                // to each freshly built lobby. It is null unless a test sets it.
                _lobbySceneLoaded?.Invoke();
            }
            else
            {
                ArenaTestBase.BuildStage();
            }
        }

        private void EnterLobby()
        {
            // Loads the title scene against the lobby's base URL. Frames then run until the login
            // has given MyInfo its Playerinfo and the reconnect state reads None.
            Host.TitleScene.Load(_lobby.BaseUrl);
            RunFramesUntil(() => MyInfo.Instance.Playerinfo != null && MyInfo.Instance.CheckReconnect == MyInfo.ReconnectStateInfo.None);
        }

        /// <summary>
        /// Runs frames until the client has sent the game server the request of type T, and
        /// returns it once the client holds the room the server answered with.
        /// </summary>
        private T ArenaOpensWith<T>() where T : IMessage
        {
            // The relay queues fill on the relay's own tasks, and RunFramesUntil keeps the
            // client's loop going until the request has passed through. Enumerating a
            // ConcurrentQueue reads a snapshot, so the test thread can read while messages are
            // being added.
            RunFramesUntil(() => _relay.ToServer.OfType<T>().Any());
            RunFramesUntil(() => _relay.ToClient.OfType<ArenaInfo>().Any() && UnityEngine.Object.FindObjectOfType<ArenaEntity>()?.RoomId != 0);

            // There must be exactly one WhoAmI and one AuthResponse, both carrying the client's
            // own pid: the client identified itself once and the game server answered for that
            // pid.
            Assert.Equal(MyInfo.Instance.Pid, _relay.ToServer.OfType<WhoAmI>().Single().Pid);
            Assert.Equal(MyInfo.Instance.Pid, _relay.ToClient.OfType<AuthResponse>().Single().Pid);
            // There must be exactly one opening request of any of the three kinds, so the client
            // neither opened a second arena nor took another route to it.
            Assert.Single(_relay.ToServer, m => m is StartSingleArena || m is SingleMatch || m is ReservedMatch);
            // The client's ArenaEntity must hold the room id the game server sent in its
            // ArenaInfo.
            Assert.Equal(_relay.ToClient.OfType<ArenaInfo>().Single().RoomId, UnityEngine.Object.FindObjectOfType<ArenaEntity>().RoomId);
            return _relay.ToServer.OfType<T>().Single();
        }

        /// <summary>
        /// The other device joins the match's room and surrenders: this device, one step short of
        /// the first elo mission, wins; the other, less than a step above 0, loses.
        /// </summary>
        [Fact]
        public void PvpMatchOfTwoLoggedInDevicesOpensTheReservedMatchOfTheirTokenAndItsEndIsPaidAndCounted()
        {
            // A matching screen is built inactive and registered under ui2/in_game/Matching. Its
            // private _cancelButton is set by reflection to a Button on a Cancel child.
            var matching = new GameObject("Matching");
            matching.SetActive(false);
            SetField(matching.AddComponent<Matching>(), "_cancelButton", Child(matching, "Cancel").AddComponent<Button>());
            Resources.Register("ui2/in_game/Matching", matching);
            EnterLobby();
            // Records the client's events, which the rest of the test reads by type.
            var recorder = new Recorder();
            EventSystem.Instance.Register(recorder);
            // The second device logs in over HTTP. Its oidAccount is its pid, and its session key
            // goes with each later request.
            var other = Post("/login", new JObject { ["deviceId"] = "other-device" });
            long otherPid = (long)other["oidAccount"];
            string otherApi = "/player/" + otherPid + "/match/";
            var otherSession = other["sessionKey"]["Key"];
            // The other device is queued for Elixir4, the same match type the client enters below,
            // so the lobby can pair the two.
            Post(otherApi + "enqueuePlayer", new JObject { ["sessionKey"] = otherSession, ["KindMatch"] = Utility.MatchTypeConverter.ToString(ArenaMatchType.Elixir4) });
            // The elo mission with the lowest MinEloPoint is the first one a rising player
            // reaches.
            var eloMission = StaticInfoManager.Instance.GetEloAchievementMissionInfo().MissionInfos.OrderBy(m => m.MinEloPoint).First();
            // _players is edited under the lobby's own _lock, because the lobby serves requests on
            // other threads while the test runs.
            lock (Field<object>(_lobby, "_lock"))
            {
                var players = Field<Dictionary<long, LobbyServer.Player>>(_lobby, "_players");
                // A worked example with a step of 30 and a first mission at 1000: this player
                // starts at 970, and a win of one step lands on exactly 1000, completing the
                // mission. The other starts at 10 (30 / 3), so a full lost step would go below 0;
                // the asserts expect a delta of -10 and 0 points left. With a step not divisible
                // by 3, the integer division truncates the same way here and in the assert.
                players[MyInfo.Instance.Pid].ArenaPoint = eloMission.MinEloPoint - LobbyServer.MatchEnd.ArenaPointStep;
                players[otherPid].ArenaPoint = LobbyServer.MatchEnd.ArenaPointStep / 3;
            }
            // These are the win rewards expected for the orb level of this player's starting
            // point. Both the result screen and the later login must show them.
            var win = StaticInfoManager.Instance.GetWinEloMatchRewards(StaticInfoManager.Instance.GetMysticOrbLevel(eloMission.MinEloPoint - LobbyServer.MatchEnd.ArenaPointStep));

            // Starts the client's own matching for Elixir4. ArenaOpensWith then waits for the
            // ReservedMatch the client sends.
            new GameObject("MatchManager").AddComponent<MatchManager>().OnEnterMatch(ArenaMatchType.Elixir4);
            // This is called before the other device connects. That device's WhoAmI and
            // ReservedMatch also pass through the relay and would break the Single checks inside
            // ArenaOpensWith.
            var request = ArenaOpensWith<ReservedMatch>();

            // The other device fetches the same match from the lobby. Its token must be the one
            // the client sent, and the two pids must be the request's two accounts in either
            // order, which is why both lists are sorted.
            var otherMatch = Post(otherApi + "makeMatchOrGet", new JObject { ["sessionKey"] = otherSession })["detail"];
            Assert.Equal((string)otherMatch["token"], request.ArenaToken);
            Assert.Equal(new[] { otherPid, MyInfo.Instance.Pid }.OrderBy(p => p), new[] { request.OidAccount1, request.OidAccount2 }.OrderBy(p => p));

            ArenaResult lost;
            using (var otherDevice = new TcpClient())
            {
                // The other device connects straight through the relay using the framed protocol.
                // It identifies itself, joins with the very same ReservedMatch, and surrenders at
                // once, which makes the client the winner.
                otherDevice.Connect(IPAddress.Loopback, _relay.Port);
                var stream = otherDevice.GetStream();
                MessageFrame.Write(stream, new WhoAmI { Pid = otherPid });
                MessageFrame.Write(stream, request);
                MessageFrame.Write(stream, new Surrender());
                // Blocks on each read and skips every frame until the ArenaResult, which is kept
                // for the loser's checks.
                while ((lost = MessageFrame.ReadAsync(stream).Result as ArenaResult) == null)
                {
                }
            }
            // Waits for the client's result screen event.
            RunFramesUntil(() => recorder.Of<OnStageResultParam>(EventAttributeType.OnStageResult).Count > 0);
            var shown = recorder.Of<OnStageResultParam>(EventAttributeType.OnStageResult).Single();
            // The winner gains one full step and the win rewards. The loser loses only the third
            // of a step it had, and gets no gold or elixir.
            Assert.Equal((true, LobbyServer.MatchEnd.ArenaPointStep, win.Gold, win.Elixir), (shown.IsWin, shown.EloDelta, shown.Gold, shown.Elixir));
            Assert.Equal((-LobbyServer.MatchEnd.ArenaPointStep / 3, 0, 0), (lost.EloDelta, lost.RewardGold, lost.RewardElixir));

            MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
            GameManager.Instance.LoadGameContext(GameContextType.Lobby);
            // Waits until the client has claimed its completed missions on returning to the lobby.
            // The latest OnInitPlayerInfo then holds the login the lobby sent.
            RunFramesUntil(() => recorder.Of<OnRewardCompletedMissionParam>(EventAttributeType.OnRewardCompletedMission).Count > 0);
            var login = recorder.Of<OnInitPlayerInfoParam>(EventAttributeType.OnInitPlayerInfo).Last().LoginInfo;
            // Point and best point now equal MinEloPoint (one step short at the start, plus the
            // one step won). Gold and elixir are the win rewards alone.
            Assert.Equal((eloMission.MinEloPoint, eloMission.MinEloPoint, win.Gold, win.Elixir), (login.ArenaPoint, login.BestArenaPoint, login.PlayerInfo.NumericPlayerInfo.Gold, login.PlayerInfo.NumericPlayerInfo.Elixir));
            // The WinELOMatch periodic mission counted this one win.
            Assert.Equal(1, login.PeriodicMissions.Single(m => StaticInfoManager.Instance.PeriodicMissionInfos[m.id].Type == PeriodMissionType.WinELOMatch).completeCount);
            var claimed = recorder.Of<OnRewardCompletedMissionParam>(EventAttributeType.OnRewardCompletedMission).Single().Result;
            Assert.Contains(eloMission.MissionRewardId, claimed.Ids);
            // After the claim, gold is the win's gold plus the gold of every reward claimed, the
            // elo mission's reward among them.
            Assert.Equal(win.Gold + claimed.Ids.Sum(id => StaticInfoManager.Instance.MissionRewardInfos[id].Gold), claimed.NumericPlayerInfo.Gold);
            // The lobby saved the loser at 0 points.
            Assert.Equal(0, (int)Post("/player/" + otherPid + "/info", new JObject { ["sessionKey"] = otherSession })["ArenaPoint"]);
        }

        [Fact]
        public void TrainingRoomOpensItsMissionAsASingleArena()
        {
            EnterLobby();

            new GameObject("DeckManager").AddComponent<DeckManager>().OnEnterTrainingRoom();

            // 99 is the training mission, the same id that AITests plays.
            Assert.Equal(99, ArenaOpensWith<StartSingleArena>().MissionId);
        }

        [Fact]
        public void AiMatchRowOpensItsMissionAsASingleArena()
        {
            EnterLobby();
            var row = new GameObject("AIMatchElement");
            row.SetActive(false);
            var element = Screen<AIMatchElement>(row);
            row.SetActive(true);
            // The first argument is the mission the row opens, 2001 here, and the request must
            // carry it.
            element.OnSetData(2001, false, 0, false, 0, 0);

            // A click on the row is made by invoking the private _button's onClick.
            Field<UIButton>(element, "_button").onClick.Invoke();

            Assert.Equal(2001, ArenaOpensWith<StartSingleArena>().MissionId);
        }

        /// <summary>
        /// A new player's lobby, whose tutorial overlay sends them to the first tutorial arena.
        /// </summary>
        [Fact]
        public void FirstTutorialOpensMissionOneAsASingleArena()
        {
            // The hook is set before entering, so the overlay is built inside the lobby scene as
            // it loads, after MatchController.
            _lobbySceneLoaded = () =>
            {
                var overlay = new GameObject("LobbyTutorialMessage");
                overlay.SetActive(false);
                var tutorial = Screen<LobbyTutorialMessage>(overlay);
                Field<BottomMenu>(tutorial, "_bottomMenu").Buttons = new Button[0];
                Field<Button>(tutorial, "_startButton").gameObject.AddComponent<Image>();
                overlay.SetActive(true);
            };
            EnterLobby();

            // Nothing else is triggered: the overlay alone must open mission 1 for a new player.
            Assert.Equal(1, ArenaOpensWith<StartSingleArena>().MissionId);
        }

        /// <summary>
        /// A request of the second device, which logs in and queues on its own.
        /// </summary>
        private JObject Post(string path, JObject body)
        {
            // A new HttpClient is made per call, with blocking waits on Send and on the body. The
            // status code is not checked, so any body that isn't a JSON object makes JObject.Parse
            // throw.
            using (var http = new HttpClient())
            {
                var response = http.Send(new HttpRequestMessage(HttpMethod.Post, _lobby.BaseUrl + path) { Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json") });
                return JObject.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Passes each connection on to the game server message by message, keeping the messages.
        /// </summary>
        private sealed class Relay : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which Port reads back once the listener has
            /// started.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

            /// <summary>
            /// Messages in each direction, in arrival order, over all connections together. The
            /// test thread reads them while relay tasks add to them.
            /// </summary>
            public readonly ConcurrentQueue<IMessage> ToServer = new ConcurrentQueue<IMessage>();
            public readonly ConcurrentQueue<IMessage> ToClient = new ConcurrentQueue<IMessage>();

            public Relay(int serverPort)
            {
                _listener.Start();
                // An accept loop on the thread pool. Each client gets its own new connection to
                // the game server, joined by two Pass tasks, one per direction, which are not
                // awaited.
                Task.Run(async () =>
                {
                    while (true)
                    {
                        TcpClient client;
                        try
                        {
                            client = await _listener.AcceptTcpClientAsync();
                        }
                        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                        {
                            // Stopping the listener in Dispose makes the pending accept throw one
                            // of these exceptions, which ends the loop.
                            return;
                        }
                        var server = new TcpClient();
                        await server.ConnectAsync(IPAddress.Loopback, serverPort);
                        _ = Pass(client, server, ToServer);
                        _ = Pass(server, client, ToClient);
                    }
                });
            }

            public int Port
            {
                get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
            }

            public void Dispose()
            {
                _listener.Stop();
            }

            /// <summary>
            /// Copies frames until ReadAsync returns null, then closes the far side. That close
            /// ends the Pass running the other way once its next read fails.
            /// </summary>
            private static async Task Pass(TcpClient from, TcpClient to, ConcurrentQueue<IMessage> kept)
            {
                try
                {
                    IMessage message;
                    while ((message = await MessageFrame.ReadAsync(from.GetStream())) != null)
                    {
                        // Each message is kept before it is written on, so by the time the
                        // receiver can answer, the tests can already see it.
                        kept.Enqueue(message);
                        MessageFrame.Write(to.GetStream(), message);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                }
                // The caught exceptions end the copy just as a closed connection would, and either
                // way the other side is closed.
                to.Close();
            }
        }
    }
}
