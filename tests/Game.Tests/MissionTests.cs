/*
 * Runs the single-arena tutorial mission through the game's own SingleArenaController, which is
 * registered on the test base's dispatcher next to a mission panel prefab built in code. Start
 * delivers the team and arena messages the server would send, finishes the countdown and opens
 * Black's turn. Hit builds the ShotResult for one straight shot, and the tests play it and then
 * read the step index of the StepController in the scene. The last test checks that a condition's
 * time value parses the same under any culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Game.Controllers;
using Mission;
using Mission.Conditions;
using UI2.Mission;
using UnityEngine;
using Xunit;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;

namespace Game.Tests
{
    /// <summary>
    /// The tutorial mission of the shipped table: its first step lets the turn end and asks for one
    /// enemy killed, its second for the enemy summoner.
    /// </summary>
    public class MissionTests : ArenaTestBase
    {
        /// <summary>
        /// The same id is stored in MyInfo as the selected mission and used to look up the mission
        /// table, so both always refer to the same mission.
        /// </summary>
        private const int TutorialMission = 1;

        /// <summary>
        /// These match the serials MissionArena gives out, counted from 1 in the order of the first
        /// step's summons, so the table must list the black summoner, black monster, white summoner
        /// and white monster in that order.
        /// </summary>
        private const int BlackSummoner = 1;
        private const int BlackMonster = 2;
        private const int WhiteSummoner = 3;
        private const int WhiteMonster = 4;

        /// <summary>
        /// The match type and mission id are set before the controller is registered and before any
        /// test delivers an arena message.
        /// </summary>
        public MissionTests()
        {
            MyInfo.Instance.MatchType = ArenaMatchType.SingleArena;
            MyInfo.Instance.SelectedMissionId = TutorialMission;
            _dispatcher.RegisterHandler(new SingleArenaController(_sender, _arena));
            RegisterMissionStateMessage();
        }

        /// <summary>
        /// The mission panel as its bundle holds it, with the step message it hides or shows.
        /// </summary>
        internal static void RegisterMissionStateMessage()
        {
            // The prefab stays inactive while it is assembled, so Unity defers the panel's Awake
            // until _stepMessage has been filled in.
            var prefab = new GameObject("MissionStateMessage");
            prefab.SetActive(false);
            var panel = prefab.AddComponent<MissionStateMessage>();
            var stepMessage = new GameObject("StepMessage");
            stepMessage.transform.SetParent(prefab.transform);
            // _stepMessage is private and normally set in the inspector, so reflection fills it
            // with the child object the panel shows or hides.
            typeof(MissionStateMessage).GetField("_stepMessage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, stepMessage);
            Resources.Register("ui2/mission/MissionStateMessage", prefab);
            // It is reactivated only after registration, so anything that loads the prefab gets a
            // fully wired panel.
            prefab.SetActive(true);
        }

        /// <summary>
        /// The arena the server opens the mission with: the first step's summons, numbered in
        /// their order, monsters at 100 HP and summoners at 300.
        /// </summary>
        private static ArenaInfo MissionArena()
        {
            // The cast throws InvalidCastException if the table entry for this id is some other
            // kind of mission.
            var mission = (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[TutorialMission];
            var arena = new ArenaInfo
            {
                RoomId = 7,
                TeamBlack = new ArenaInfo.Types.TeamContext { Team = TeamType.Black, NickName = "black" },
                TeamWhite = new ArenaInfo.Types.TeamContext { Team = TeamType.White, NickName = "white" },
                Center = new Vector2(),
                Extens = new Vector2 { X = 5, Y = 9 },
            };
            // Pre-incremented in the loop, so the first summon gets serial 1, which is what the
            // serial constants expect.
            int serial = 0;
            foreach (var summon in mission.StepInfos[0].SummonInfos)
            {
                // The table's TeamType is mapped onto the protocol's by hand because the two are
                // separate enums.
                var team = summon.Team == Common.Types.TeamType.Black ? arena.TeamBlack : arena.TeamWhite;
                bool isSummoner = StaticInfoManager.Instance.ActorInfos[summon.Id].Type == ActorType.Summoner;
                // Summoners get 300 HP and everything else 100, so the 100 damage in the first
                // test is exactly enough to kill WhiteMonster.
                var monster = Monster(++serial, summon.Id, team.Team, summon.Position.X, summon.Position.Y, isSummoner ? 300 : 100);
                if (isSummoner)
                    team.Summoner = monster;
                else
                    team.Monsters.Add(monster);
            }
            return arena;
        }

        private static StepController Steps
        {
            // Returns the first active StepController in the scene, or null if none has been
            // created yet.
            get { return UnityEngine.Object.FindObjectOfType<StepController>(); }
        }

        /// <summary>
        /// Opens the arena, ends the countdown as the in-game view does once its fight animation
        /// has played, and hands Black the first turn.
        /// </summary>
        private void Start()
        {
            // The team assignment goes out before the arena, which makes this side Black.
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(MissionArena());
            // Ending the countdown directly takes the place of the fight animation's end, which no
            // view is present to play here.
            _arena.CountDownFinish();
            // The turn can only begin once the arena reports it is ready; otherwise BeginTurn
            // would arrive before the game has started.
            RunUntil(() => _arena.IsGameStartReady);
            BeginTurn(Turn(TeamType.Black, BlackMonster));
        }

        private static ShotResult.Types.PositionInfo Position(int shooter, int frame, float y, float directionY, float speed)
        {
            return new ShotResult.Types.PositionInfo
            {
                FrameCount = frame,
                OwnerSerial = shooter,
                Position = new Vector2 { X = 0, Y = y },
                Direction = new Vector2 { X = 0, Y = directionY },
                Speed = speed,
            };
        }

        /// <summary>
        /// The shooter's run as the server works it out: straight along the field's middle into
        /// the target, stopping one short of it, and leaving the target at the given HP.
        /// </summary>
        private static ShotResult Hit(int shooter, float fromY, int target, float targetY, int damage, float hp)
        {
            // Math.Sign gives -1, 0 or 1. For fromY -3 and targetY 3, direction is 1, the shooter
            // stops at 2 and the hit lands at 2.5. If both Y values are equal, direction is 0 and
            // the shooter starts and stops on the target.
            float direction = Math.Sign(targetY - fromY);
            float stop = targetY - direction;
            var shot = new ShotResult { Pid = 1, MonsterSerial = shooter };
            // The run goes from frame 0 at speed 30 to frame 10 at speed 0, and the hit is placed
            // on frame 10, where the shooter stops.
            shot.Positions.Add(Position(shooter, 0, fromY, direction, 30));
            shot.Positions.Add(Position(shooter, 10, stop, direction, 0));
            shot.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 10, TargetSerial = target, Damage = damage, HitPoint = new Vector2 { X = 0, Y = targetY - direction / 2 } });
            // The sync entries give each actor's final state after the shot: the shooter at its
            // stop point with 100 HP and the target at the given HP.
            shot.MonsterSyncInfos.Add(Sync(shooter, 0, stop, 100));
            shot.MonsterSyncInfos.Add(Sync(target, 0, targetY, hp));
            return shot;
        }

        [Fact]
        public void KillingAnEnemyClearsTheTutorialsFirstStepAndTheSecondStepEndsTheMissionOnTheSummonersDeath()
        {
            Start();
            Assert.Equal(0, Steps.CurrentStepIndex);

            // Black's monster runs from -3 to 3 into the white monster, leaving it at 0 HP.
            PlayTurn(Hit(BlackMonster, -3, WhiteMonster, 3, 100, 0));

            Assert.True(Actor(WhiteMonster).IsDead);
            Assert.Equal(1, Steps.CurrentStepIndex);
            // Clearing a step must not restart or end the single arena. It only moves the mission
            // on to step 1.
            Assert.Empty(_sender.Sent.OfType<ResetSingleArena>());
            Assert.Empty(_sender.Sent.OfType<EndSingleArena>());

            // White gives up its turn so that Black can shoot again, now under the second step's
            // condition.
            PlayTurn(SkippedTurn(TeamType.White));
            BeginTurn(Turn(TeamType.Black, BlackMonster));
            // Deliver is used rather than PlayTurn because the summoner's death ends the game, so
            // the test waits for the end message instead of a next turn. Direction is 1, so the
            // shooter stops at 5 and the hit lands at 5.5.
            Deliver(Hit(BlackMonster, 2, WhiteSummoner, 6, 280, 0));
            RunUntil(() => _sender.Sent.OfType<EndSingleArena>().Any());

            Assert.True(_sender.Sent.OfType<EndSingleArena>().Single().IsCleared);
        }

        [Fact]
        public void OurOwnMonsterKilledIsNoEnemyKill()
        {
            Start();
            PlayTurn(SkippedTurn(TeamType.Black));
            BeginTurn(Turn(TeamType.White, WhiteMonster));

            // From 3 to -3, direction is -1, so White's monster stops at -2 and Black's monster is
            // left at 0 HP.
            PlayTurn(Hit(WhiteMonster, 3, BlackMonster, -3, 100, 0));

            Assert.True(Actor(BlackMonster).IsDead);
            // The step stays at 0 because the kill condition counts only deaths on the opposing
            // team.
            Assert.Equal(0, Steps.CurrentStepIndex);
        }

        [Fact]
        public void ConditionTimeWrittenWithADotReadsTheSameUnderAGermanCulture()
        {
            var param = new List<ConditionParam> { new ConditionParam { Type = ConditionParamType.GetTime, Value = "1.5" } };
            var culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as its decimal separator, so a culture-dependent parse
            // of "1.5" would not give 1.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(1.5f, param.GetFloat(ConditionParamType.GetTime));
            }
            finally
            {
                // The culture is restored in finally, so a failed assert still leaves the thread's
                // culture as it was for later tests.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
