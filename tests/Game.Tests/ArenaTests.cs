using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Bundle;
using Common.Locale;
using Common.StaticInfo;
using Dratavex.Network.Protocol;
using Game.Controllers;
using Google.Protobuf;
using Net;
using Net.Dispatcher;
using UnityEngine;
using Xunit;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;

namespace Game.Tests
{
    public class ArenaTests : IDisposable
    {
        private const int BlackSummoner = 1;
        private const int BlackMonster = 11;
        private const int WhiteSummoner = 2;
        private const int WhiteMonster = 21;

        private readonly MessageDispatcher _dispatcher = new MessageDispatcher();
        private readonly Sender _sender = new Sender();
        private readonly ArenaEntity _arena;

        private readonly object _bundleService = BundleService.GetValue(null);

        private static FieldInfo BundleService
        {
            get { return typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static); }
        }

        public ArenaTests()
        {
            EngineLoop.Reset();
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            MonoStaticInfoManager.Instance.Init("static_data/mono:", false, true, false);
            LocaleManager.Instance.Init("static_data/locale:", "Supported.xml", false);
            CoroutineManager.Init();
            BundleService.SetValue(null, new LocalBundleService(new string[0]));
            BuildScene();

            _arena = ArenaEntity.CreateArena();
            _dispatcher.RegisterHandler(new ArenaController(_sender, _arena));
            _dispatcher.RegisterHandler(new GameLogicController(_sender, _arena));
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            BundleService.SetValue(null, _bundleService);
            foreach (var type in new[] { typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager) })
            {
                type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        /// <summary>
        /// What the arena scene and the bundles hold: the walls, the snapping grid, the game
        /// manager with the user's settings (already initialised, as it is by the lobby), and the
        /// actor, minion and revive capsule prefabs. The user aims with the drag input, whose
        /// controller draws no guide line.
        /// </summary>
        private static void BuildScene()
        {
            var walls = new GameObject("Walls");
            new GameObject("Top").transform.SetParent(walls.transform);
            new GameObject("Bottom").transform.SetParent(walls.transform);
            walls.transform.Find("Top").position = new Vector3(0, 0, 10);
            walls.transform.Find("Bottom").position = new Vector3(0, 0, -10);
            new GameObject("SnappingDebugger").AddComponent<Debugger.SnappingDebugger>();

            var manager = new GameObject("GameManager");
            manager.SetActive(false);
            var gameManager = manager.AddComponent<GameManager>();
            var userConfig = manager.AddComponent<UserConfig>();
            userConfig.InputType = Common.Types.InputType.OrderByy;
            typeof(GameManager).GetField("_userConfig", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(gameManager, userConfig);
            typeof(GameManager).GetField("_initialized", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(gameManager, true);
            manager.SetActive(true);

            Register<Actor>("prefab/Actor");
            Register<Minion>("prefab/Minion");
            RegisterReviveCapsule("prefab/ReviveCapsule_Blue");
            RegisterReviveCapsule("prefab/ReviveCapsule_Red");
        }

        private static void Register<T>(string path) where T : ActorBase
        {
            var prefab = new GameObject(typeof(T).Name);
            prefab.SetActive(false);
            prefab.AddComponent<T>();
            prefab.AddComponent<SphereCollider>();
            Resources.Register(path, prefab);
            prefab.SetActive(true);
        }

        /// <summary>
        /// The summoner's revive capsule as its bundle holds it: a renderer for each slot, named
        /// after the slot.
        /// </summary>
        private static void RegisterReviveCapsule(string path)
        {
            var prefab = new GameObject("ReviveCapsule");
            prefab.SetActive(false);
            foreach (var slot in Enum.GetNames(typeof(Types.ReviveCapsuleIndex)))
            {
                var part = new GameObject(slot);
                part.transform.SetParent(prefab.transform);
                part.AddComponent<Renderer>();
            }
            Resources.Register(path, prefab);
            prefab.SetActive(true);
        }

        private static ArenaInfo.Types.Monster Monster(int serial, int id, TeamType team, float x, float y, float hp)
        {
            return new ArenaInfo.Types.Monster
            {
                MonsterUid = serial,
                Id = id,
                Level = 1,
                Team = team,
                Position = new Vector2 { X = x, Y = y },
                Direction = new Vector2 { X = 0, Y = team == TeamType.Black ? 1 : -1 },
                Hp = hp,
            };
        }

        private static ArenaInfo ArenaInfo()
        {
            var black = new ArenaInfo.Types.TeamContext
            {
                Team = TeamType.Black,
                NickName = "black",
                Summoner = Monster(BlackSummoner, 1, TeamType.Black, 0, -8, 300),
            };
            black.Monsters.Add(Monster(BlackMonster, 101, TeamType.Black, 0, -4, 100));
            var white = new ArenaInfo.Types.TeamContext
            {
                Team = TeamType.White,
                NickName = "white",
                Summoner = Monster(WhiteSummoner, 1, TeamType.White, 0, 8, 300),
            };
            white.Monsters.Add(Monster(WhiteMonster, 102, TeamType.White, 0, 4, 100));
            return new ArenaInfo
            {
                RoomId = 7,
                TeamBlack = black,
                TeamWhite = white,
                Center = new Vector2(),
                Extens = new Vector2 { X = 5, Y = 9 },
            };
        }

        private void Deliver(IMessage message)
        {
            _dispatcher.PushMessage(message);
            _dispatcher.PollMessage(false);
        }

        private void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                _dispatcher.PollMessage(false);
                EngineLoop.RunFrame();
            }
        }

        private static BeginNextTurn Turn(TeamType team, int shooter)
        {
            var turn = new BeginNextTurn
            {
                CurrentTurnTeam = team,
                CurrentTurnSerial = shooter,
                UtcStartTime = DateTime.UtcNow.ToBinary(),
                BlackTeamMp = 3,
                WhiteTeamMp = 3,
                ReviveRemainTurn = new TeamSerialTurnPairs(),
                ShotRemainTurn = new TeamSerialTurnPairs(),
            };
            return turn;
        }

        private static ShotResult.Types.MonsterSyncInfo Sync(int serial, float x, float y, float hp)
        {
            return new ShotResult.Types.MonsterSyncInfo
            {
                Serial = serial,
                Level = 1,
                Hp = hp,
                Position = new Vector2 { X = x, Y = y },
                Direction = new Vector2 { X = 0, Y = 1 },
            };
        }

        private static BeginNextTurn SkippedTurn(TeamType team)
        {
            var turn = Turn(team, 0);
            turn.TurnSkipped = true;
            turn.SkipTurnResult = new ShotResult();
            return turn;
        }

        private static ShotResult.Types.PositionInfo Position(int frame, float y, float directionY, float speed)
        {
            return new ShotResult.Types.PositionInfo
            {
                FrameCount = frame,
                OwnerSerial = BlackMonster,
                Position = new Vector2 { X = 0, Y = y },
                Direction = new Vector2 { X = 0, Y = directionY },
                Speed = speed,
            };
        }

        /// <summary>
        /// The black monster's shot as the server works it out: up the field into the white
        /// monster at frame 10, back to y=1 by frame 20.
        /// </summary>
        private static ShotResult Shot(int damage)
        {
            var shot = new ShotResult { Pid = 1, MonsterSerial = BlackMonster };
            shot.Positions.Add(Position(0, -4, 1, 30));
            shot.Positions.Add(Position(10, 3, -1, 10));
            shot.Positions.Add(Position(20, 1, -1, 0));
            if (damage > 0)
            {
                shot.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 10, TargetSerial = WhiteMonster, Damage = damage, HitPoint = new Vector2 { X = 0, Y = 3.5f } });
            }
            shot.MonsterSyncInfos.Add(Sync(BlackMonster, 0, 1, 100));
            shot.MonsterSyncInfos.Add(Sync(WhiteMonster, 0, 4, 100 - damage));
            return shot;
        }

        private void Start()
        {
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(ArenaInfo());
            BeginTurn(Turn(TeamType.Black, BlackMonster));
        }

        /// <summary>
        /// Hands the turn on and runs frames until the client has changed to it.
        /// </summary>
        private void BeginTurn(BeginNextTurn turn)
        {
            int count = _arena.TurnCount;
            Deliver(turn);
            RunUntil(() => _arena.TurnCount > count && !_arena.IsChangeTurnProcessing);
        }

        private void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++)
            {
                RunFrames(1);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Hands the message on and runs frames until the client reports the turn finished.
        /// </summary>
        private void PlayTurn(IMessage message)
        {
            int finished = _sender.Sent.FindAll(m => m is FinishTurn).Count;
            Deliver(message);
            RunUntil(() => _sender.Sent.FindAll(m => m is FinishTurn).Count > finished);
        }

        private static Actor Actor(int serial)
        {
            return Array.Find(GameObject.Find("ActorGroup").GetComponentsInChildren<Actor>(true), actor => actor.Serial == serial);
        }

        [Fact]
        public void ArenaBuiltFromArenaInfoPlaysAShotResult()
        {
            Start();
            Assert.Equal(1, _arena.TurnCount);
            Assert.Equal(BlackMonster, _arena.CurrentTurnActor.Serial);
            Assert.Equal(new Vector3(0, 0, -4), Actor(BlackMonster).transform.position);
            Assert.Equal(new Vector3(0, 0, 4), Actor(WhiteMonster).transform.position);

            PlayTurn(Shot(30));

            Assert.Equal(new Vector3(0, 0, 1), Actor(BlackMonster).transform.position);
            Assert.Equal(70, Actor(WhiteMonster).Hp);
            Assert.Equal(100, Actor(BlackMonster).Hp);
            Assert.Equal(1, ((FinishTurn)_sender.Sent.Find(m => m is FinishTurn)).TurnCount);

            BeginTurn(Turn(TeamType.White, WhiteMonster));
            Assert.Equal(2, _arena.TurnCount);
            Assert.Equal(Common.Types.TeamType.White, _arena.CurrentTurnTeam);
            Assert.Equal(WhiteMonster, _arena.CurrentTurnActor.Serial);
        }

        [Fact]
        public void MonsterAtZeroHpDiesAtTheTurnEndAndItsDeathHitsItsSummoner()
        {
            Start();
            var dead = new List<int>();
            Actor(WhiteMonster).OnDead += actor => dead.Add(actor.Serial);

            PlayTurn(Shot(100));

            Assert.True(Actor(WhiteMonster).IsDead);
            Assert.Equal(new[] { WhiteMonster }, dead);
            Assert.Equal(300 - 20, Actor(WhiteSummoner).Hp);
            Assert.False(Actor(BlackMonster).IsDead);
            Assert.Equal(300, Actor(BlackSummoner).Hp);
        }

        [Fact]
        public void DeadMonsterIsCapturedAndRevivedWithFullHpOnceItsTeamTurnNoLongerHoldsItBack()
        {
            Start();
            PlayTurn(Shot(100));

            var waiting = SkippedTurn(TeamType.White);
            waiting.ReviveRemainTurn.WhiteTeam.Add(new SerialTurnPair { Serial = WhiteMonster, Turn = 1 });
            PlayTurn(waiting);
            Assert.True(Actor(WhiteMonster).IsDead);
            PlayTurn(SkippedTurn(TeamType.Black));

            BeginTurn(Turn(TeamType.White, WhiteMonster));

            Assert.False(Actor(WhiteMonster).IsDead);
            Assert.Equal(100, Actor(WhiteMonster).Hp);
            Assert.Equal(WhiteMonster, _arena.CurrentTurnActor.Serial);
        }

        [Fact]
        public void BuffLastsItsTurnsOfTheOwnersTeamOnly()
        {
            Start();
            var buffs = new AddBuffInfo();
            buffs.ActiveBuffInfos.Add(new BuffInfo { TargetSerial = BlackMonster, BuffId = "AttackUp", BuffLevel = 1, StackCount = 1 });
            Deliver(buffs);
            RunFrames(2);
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);

            PlayTurn(Shot(0));
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);
            PlayTurn(SkippedTurn(TeamType.White));
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);

            PlayTurn(SkippedTurn(TeamType.Black));
            Assert.False(Actor(BlackMonster).IsStrongNormalHit);
        }

        private class Sender : INetSender
        {
            public readonly List<IMessage> Sent = new List<IMessage>();

            public bool IsConnected { get { return true; } }

            public Task<ConnectResult> Connect(string host, int port)
            {
                return Task.FromResult(ConnectResult.Success);
            }

            public void Send(IMessage message, bool flush)
            {
                Sent.Add(message);
            }

            public Task CloseSocket()
            {
                return Task.CompletedTask;
            }

            public Task Cleanup()
            {
                return Task.CompletedTask;
            }
        }
    }
}
