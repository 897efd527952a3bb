/*
 * Builds an arena the way the arena scene does and drives it with server messages. The constructor
 * resets the engine loop, loads the static tables and locale, and swaps BundleManager's private
 * static bundle service for a LocalBundleService. It then builds the scene objects and prefabs and
 * creates an ArenaEntity with ArenaController and GameLogicController registered on a
 * MessageDispatcher. Tests push messages through Deliver, advance the engine with RunFrames and
 * RunUntil, and read what the controllers sent from Sender.Sent. Dispose undoes the global
 * changes: it resets the loop, puts the saved bundle service back and resets the three table and
 * locale singletons.
 */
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
using static Game.Tests.PrivateFields;

namespace Game.Tests
{
    /// <summary>
    /// An arena as the arena scene sets it up: the shipped tables, the scene's objects and the
    /// bundles' prefabs, and an ArenaEntity whose controllers get the server's messages through a
    /// dispatcher and send theirs to a sender that keeps them.
    /// </summary>
    public abstract class ArenaTestBase : IDisposable
    {
        /// <summary>
        /// Registered handlers see a pushed message only when PollMessage runs; Deliver and every
        /// frame of RunFrames poll it.
        /// </summary>
        protected readonly MessageDispatcher _dispatcher = new MessageDispatcher();
        /// <summary>
        /// Both controllers share this sender, so Sent holds everything either one sends, in order;
        /// PlayTurn counts the FinishTurn entries in it.
        /// </summary>
        protected readonly Sender _sender = new Sender();
        /// <summary>
        /// Not readonly, so a derived test can create a new ArenaEntity and assign it after
        /// reloading the scene.
        /// </summary>
        protected ArenaEntity _arena;

        /// <summary>
        /// Field initialisers run before the constructor body, so this captures BundleManager's
        /// bundle service before the constructor replaces it; Dispose writes it back.
        /// </summary>
        private readonly object _bundleService = BundleService.GetValue(null);

        /// <summary>
        /// The field is static, so GetValue and SetValue take null as their target. If the private
        /// field is renamed, GetField returns null and the first use throws NullReferenceException.
        /// </summary>
        private static FieldInfo BundleService
        {
            get { return typeof(BundleManager).GetField("_bundleService", BindingFlags.NonPublic | BindingFlags.Static); }
        }

        protected ArenaTestBase()
        {
            // Clears whatever frames and coroutines an earlier test left in the engine loop before
            // anything new is created.
            EngineLoop.Reset();
            StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
            MonoStaticInfoManager.Instance.Init("static_data/mono:", false, true, false);
            LocaleManager.Instance.Init("static_data/locale:", "Supported.xml", false);
            CoroutineManager.Init();
            // For the rest of the test, prefab loads through BundleManager go to a
            // LocalBundleService built with an empty list. Resources.Register in BuildScene
            // supplies the prefabs it can find.
            BundleService.SetValue(null, new LocalBundleService(new string[0]));
            BuildScene();

            // The arena is created only after the tables are loaded and the scene and prefabs are
            // built.
            _arena = ArenaEntity.CreateArena();
            _dispatcher.RegisterHandler(new ArenaController(_sender, _arena));
            _dispatcher.RegisterHandler(new GameLogicController(_sender, _arena));
        }

        public void Dispose()
        {
            // Runs in the reverse order of the constructor, so the next test starts from a reset
            // loop, the original bundle service and uninitialised managers.
            EngineLoop.Reset();
            BundleService.SetValue(null, _bundleService);
            ResetInstances(typeof(StaticInfoManager), typeof(MonoStaticInfoManager), typeof(LocaleManager));
        }

        /// <summary>
        /// What the arena scene and the bundles hold: the walls, the snapping grid, the game
        /// manager with the user's settings (already initialised, as it is by the lobby), and the
        /// actor (on the actors' layer), minion, revive capsule and guide line prefabs.
        /// </summary>
        protected static void BuildScene()
        {
            BuildStage();

            // In Unity, a component added to an inactive object gets no Awake or OnEnable until
            // the object is activated. GameManager therefore starts with _userConfig and
            // _initialized already set through reflection.
            var manager = new GameObject("GameManager");
            manager.SetActive(false);
            var gameManager = manager.AddComponent<GameManager>();
            var userConfig = manager.AddComponent<UserConfig>();
            typeof(GameManager).GetField("_userConfig", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(gameManager, userConfig);
            typeof(GameManager).GetField("_initialized", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(gameManager, true);
            manager.SetActive(true);
        }

        /// <summary>
        /// The stage's own objects, which the arena scene holds, and the bundles' actor prefabs.
        /// </summary>
        internal static void BuildStage()
        {
            // The wall children sit at z = 10 and z = -10; protocol Y becomes world Z, so they lie
            // at the field's two ends.
            var walls = new GameObject("Walls");
            new GameObject("Top").transform.SetParent(walls.transform);
            new GameObject("Bottom").transform.SetParent(walls.transform);
            walls.transform.Find("Top").position = new Vector3(0, 0, 10);
            walls.transform.Find("Bottom").position = new Vector3(0, 0, -10);
            new GameObject("SnappingDebugger").AddComponent<Debugger.SnappingDebugger>();

            Register<Actor>("prefab/Actor");
            Register<Minion>("prefab/Minion");
            RegisterReviveCapsule("prefab/ReviveCapsule_Blue");
            RegisterReviveCapsule("prefab/ReviveCapsule_Red");
            RegisterPart<LineRenderer>("prefab/Arrows/GuideLine/GuideLine");
            RegisterPart<Renderer>("prefab/Arrows/GuideLine/Guide_HitPoint");
            RegisterPart<Renderer>("prefab/Arrows/GuideLine/Guide_Head");
            RegisterDragRenderer();
        }

        /// <summary>
        /// Each part gets a Standard material so that renderer.material is not null when the guide
        /// line reads or sets its properties.
        /// </summary>
        private static void RegisterPart<T>(string path) where T : Renderer
        {
            var prefab = new GameObject(typeof(T).Name);
            prefab.AddComponent<T>().material = new Material(Shader.Find("Standard"));
            Resources.Register(path, prefab);
        }

        /// <summary>
        /// A skill's prefab as its bundle holds it: an object with the skill's class on it.
        /// </summary>
        protected static void RegisterSkill<T>(string path) where T : Skill.SkillImpl
        {
            var prefab = new GameObject(typeof(T).Name);
            // Kept inactive while the skill component is added, and activated only after it is
            // registered.
            prefab.SetActive(false);
            prefab.AddComponent<T>();
            Resources.Register(path, prefab);
            prefab.SetActive(true);
        }

        private static void Register<T>(string path) where T : ActorBase
        {
            var prefab = new GameObject(typeof(T).Name);
            prefab.SetActive(false);
            // The Actor layer and the SphereCollider give physics queries on that layer a body to
            // hit, such as a press on the monster.
            prefab.layer = LayerMask.NameToLayer("Actor");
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
            // Adds one child per ReviveCapsuleIndex name, each holding a Renderer; a new enum
            // value adds a new child here.
            foreach (var slot in Enum.GetNames(typeof(Types.ReviveCapsuleIndex)))
            {
                var part = new GameObject(slot);
                part.transform.SetParent(prefab.transform);
                part.AddComponent<Renderer>();
            }
            Resources.Register(path, prefab);
            prefab.SetActive(true);
        }

        /// <summary>
        /// The drag line as its bundle holds it: the press and input points and the line under a
        /// part that is shown while the player drags.
        /// </summary>
        private static void RegisterDragRenderer()
        {
            var prefab = new GameObject("DragRenderer");
            prefab.SetActive(false);
            var dragRenderer = prefab.AddComponent<Input.DragRenderer>();
            var render = new GameObject("Render");
            render.transform.SetParent(prefab.transform);
            // SetField names the private fields as strings, so renaming a field in DragRenderer
            // makes these calls fail. The two point objects take their field names as object
            // names.
            PrivateFields.SetField(dragRenderer, "_renderParent", render);
            PrivateFields.SetField(dragRenderer, "_anim", prefab.AddComponent<Animator>());
            foreach (var name in new[] { "_pressPoint", "_inputPoint" })
            {
                var point = new GameObject(name);
                point.transform.SetParent(render.transform);
                PrivateFields.SetField(dragRenderer, name, point.AddComponent<UnityEngine.UI.Image>());
            }
            var line = new GameObject("Line");
            line.transform.SetParent(render.transform);
            PrivateFields.SetField(dragRenderer, "_line", line.AddComponent<RectTransform>());
            // Unlike the actor prefabs, this one is registered under the UI path rather than
            // prefab/.
            Resources.Register("ui2/in_game/DragRenderer", prefab);
            prefab.SetActive(true);
        }

        /// <summary>
        /// The field the server opens, 10 by 18 around the middle, with each team's summoner at
        /// its own end; the tests add the monsters.
        /// </summary>
        protected static ArenaInfo Arena(int blackSummoner, int whiteSummoner)
        {
            // Center (0,0) with Extens (5,9) spans x -5 to 5 and y -9 to 9. The summoners have
            // monster id 1 and 300 HP, Black at y = -8 and White at y = 8, in room 7.
            return new ArenaInfo
            {
                RoomId = 7,
                TeamBlack = new ArenaInfo.Types.TeamContext
                {
                    Team = TeamType.Black,
                    NickName = "black",
                    Summoner = Monster(blackSummoner, 1, TeamType.Black, 0, -8, 300),
                },
                TeamWhite = new ArenaInfo.Types.TeamContext
                {
                    Team = TeamType.White,
                    NickName = "white",
                    Summoner = Monster(whiteSummoner, 1, TeamType.White, 0, 8, 300),
                },
                Center = new Vector2(),
                Extens = new Vector2 { X = 5, Y = 9 },
            };
        }

        protected static ArenaInfo.Types.Monster Monster(int serial, int id, TeamType team, float x, float y, float hp)
        {
            // Direction faces the other side: (0,1) for Black and (0,-1) for White. Every monster
            // is level 1.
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

        protected void Deliver(IMessage message)
        {
            // Pushes and then polls at once, with no engine frame in between, so handling starts
            // before Deliver returns.
            _dispatcher.PushMessage(message);
            _dispatcher.PollMessage(false);
        }

        protected void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Each frame polls before running, so messages queued by the previous frame are
                // handled before this frame's updates.
                _dispatcher.PollMessage(false);
                EngineLoop.RunFrame();
            }
        }

        protected static BeginNextTurn Turn(TeamType team, int shooter)
        {
            // Both teams get 3 MP and empty revive and shot countdown lists. UtcStartTime is the
            // current time in DateTime.ToBinary form.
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

        protected static ShotResult.Types.MonsterSyncInfo Sync(int serial, float x, float y, float hp)
        {
            // The direction is (0,1) whatever the team.
            return new ShotResult.Types.MonsterSyncInfo
            {
                Serial = serial,
                Level = 1,
                Hp = hp,
                Position = new Vector2 { X = x, Y = y },
                Direction = new Vector2 { X = 0, Y = 1 },
            };
        }

        protected static BeginNextTurn SkippedTurn(TeamType team)
        {
            // Serial 0 names no shooter; the skip carries an empty ShotResult, to which callers
            // can add skill results.
            var turn = Turn(team, 0);
            turn.TurnSkipped = true;
            turn.SkipTurnResult = new ShotResult();
            return turn;
        }

        /// <summary>
        /// Hands the turn on and runs frames until the client has changed to it.
        /// </summary>
        protected void BeginTurn(BeginNextTurn turn)
        {
            // The count is read before delivery, so the wait is for an increase. It also waits for
            // the change-turn processing to end, not just for the counter to move.
            int count = _arena.TurnCount;
            Deliver(turn);
            RunUntil(() => _arena.TurnCount > count && !_arena.IsChangeTurnProcessing);
        }

        protected void RunUntil(Func<bool> done)
        {
            // Checks before each frame and gives up after 600 frames. The assert then fails
            // instead of letting the test hang.
            for (int i = 0; i < 600 && !done(); i++)
            {
                RunFrames(1);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Hands the message on and runs frames until the client reports the turn finished.
        /// </summary>
        protected void PlayTurn(IMessage message)
        {
            // Counts earlier FinishTurn messages first, so a FinishTurn from a previous turn
            // cannot end the wait.
            int finished = _sender.Sent.FindAll(m => m is FinishTurn).Count;
            Deliver(message);
            RunUntil(() => _sender.Sent.FindAll(m => m is FinishTurn).Count > finished);
        }

        protected static Actor[] Actors()
        {
            // Passing true includes inactive children, so actors whose objects are switched off
            // are still found. This throws if no ActorGroup object exists.
            return GameObject.Find("ActorGroup").GetComponentsInChildren<Actor>(true);
        }

        protected static Actor Actor(int serial)
        {
            // Returns null when no actor has the serial.
            return Array.Find(Actors(), actor => actor.Serial == serial);
        }

        /// <summary>
        /// Always reports connected and a successful connect. Send only records the message and
        /// ignores flush.
        /// </summary>
        protected class Sender : INetSender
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
