/*
 * Checks how the client plays the enemy side of an AI match. The constructor marks the match as an
 * AI match on the training mission and registers a SingleArenaController that sends through
 * _sender. Each test first delivers the team and the arena through Start, then hands White a turn
 * and runs frames, reading what the client sent from _sender.Sent. The first test expects exactly
 * one ShotInfo from White's monster at power 1, aimed within 10 degrees of the wounded black
 * monster, ending with a released arrow. The second expects a skipped turn to send no shot and no
 * arrow, and to log no error.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Types;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Game.Controllers;
using UnityEngine;
using Xunit;
using TeamType = Dratavex.Network.Protocol.TeamType;

namespace Game.Tests
{
    /// <summary>
    /// The training mission, whose table row names the AI that plays the enemy team (White).
    /// </summary>
    public class AITests : ArenaTestBase
    {
        /// <summary>
        /// The constructor selects this mission, so White is played by the AI that the mission's
        /// table row names. ArenaEntryTests expects the training room to open this same id.
        /// </summary>
        private const int TrainingMission = 99;

        /// <summary>
        /// Monster serials. Arena places monsters under them, WhiteTurn names the acting monster
        /// and its shot wait by WhiteMonster, and Actor finds a placed monster by them, so each
        /// must be unique.
        /// </summary>
        private const int BlackSummoner = 1;
        private const int BlackMonster = 11;
        private const int WeakBlackMonster = 12;
        private const int WhiteSummoner = 2;
        private const int WhiteMonster = 21;

        public AITests()
        {
            // These are set on the shared MyInfo singleton before any message is delivered, so the
            // arena that Start delivers is opened as an AI match on the training mission.
            MyInfo.Instance.MatchType = ArenaMatchType.Ai;
            MyInfo.Instance.SelectedMissionId = TrainingMission;
            // The controller sends through _sender, and the tests read its Sent list to see what
            // the AI did.
            _dispatcher.RegisterHandler(new SingleArenaController(_sender, _arena));
        }

        /// <summary>
        /// The black monsters stand left and right of the field's middle, the right one wounded;
        /// White's one monster stands on the far half.
        /// </summary>
        private static ArenaInfo Arena()
        {
            var arena = Arena(BlackSummoner, WhiteSummoner);
            // The two black monsters sit at mirrored spots, -3 and 3 at the same -2, while White's
            // is at 0, 4, so neither is nearer to it. Only the last argument, 100 against 30, sets
            // them apart.
            arena.TeamBlack.Monsters.Add(Monster(BlackMonster, 101, TeamType.Black, -3, -2, 100));
            arena.TeamBlack.Monsters.Add(Monster(WeakBlackMonster, 101, TeamType.Black, 3, -2, 30));
            arena.TeamWhite.Monsters.Add(Monster(WhiteMonster, 102, TeamType.White, 0, 4, 100));
            return arena;
        }

        private void Start()
        {
            // The client's own team is Black, which leaves White to the AI.
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(Arena());
        }

        /// <summary>
        /// White's turn with its monster, which may shoot once the given turns have passed.
        /// </summary>
        private static BeginNextTurn WhiteTurn(int remainTurn)
        {
            var turn = Turn(TeamType.White, WhiteMonster);
            // A value of 0 lets the monster shoot on this turn, as the first test needs. A value
            // of 1 makes it wait, so the second test expects IsShotable to stay false.
            turn.ShotRemainTurn.WhiteTeam.Add(new SerialTurnPair { Serial = WhiteMonster, Turn = remainTurn });
            return turn;
        }

        [Fact]
        public void AITurnShootsItsMonsterAtTheWoundedEnemyWithFullPower()
        {
            Start();
            BeginTurn(WhiteTurn(0));

            // This waits only for the first ShotInfo. Single then also fails if more than one had
            // been sent by that point.
            RunUntil(() => _sender.Sent.OfType<ShotInfo>().Any());
            var shot = _sender.Sent.OfType<ShotInfo>().Single();

            // The shot's 2D direction lies on the ground: X maps to world X and Y to world Z, with
            // height 0, so it can be compared with world positions. A magnitude of 1 to three
            // decimals means the direction is sent normalized.
            var direction = new Vector3(shot.Direction.X, 0, shot.Direction.Y);
            var shooter = Actor(WhiteMonster).transform.position;
            Assert.Equal(WhiteMonster, shot.MonsterSerial);
            Assert.Equal(1f, shot.Power);
            Assert.Equal(1f, direction.magnitude, 3);
            // The shot must be within 10 degrees of the line from the shooter to the wounded
            // monster. The other black monster, mirrored across the middle, lies far outside that
            // cone.
            Assert.InRange(Vector3.Angle(direction, Actor(WeakBlackMonster).transform.position - shooter), 0f, 10f);
            // The last SyncArrow must be a release, so the aim the AI shows ends with the arrow
            // let go.
            Assert.Equal(SyncArrowState.Release, (SyncArrowState)_sender.Sent.OfType<SyncArrow>().Last().State);
        }

        [Fact]
        public void AIWhoseMonsterWaitsSendsNothingOnItsSkippedTurn()
        {
            Start();
            var errors = new List<string>();
            // Every error or exception logged while the turn plays is collected, so a failure
            // inside the AI shows up even when it sends nothing.
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == LogType.Error || type == LogType.Exception)
                    errors.Add(condition);
            };

            var turn = WhiteTurn(1);
            // 0 matches none of the serials used here, and the turn is flagged as skipped with an
            // empty ShotResult, so there is no acting monster for the AI to use.
            turn.CurrentTurnSerial = 0;
            turn.TurnSkipped = true;
            turn.SkipTurnResult = new ShotResult();
            PlayTurn(turn);
            // A fixed number of frames is run because nothing is waited for: the test checks that
            // nothing happens, which no condition could signal.
            RunFrames(300);

            // White's monster still has a turn to wait, so it must not be shootable.
            Assert.False(Actor(WhiteMonster).IsShotable);
            Assert.Empty(_sender.Sent.OfType<ShotInfo>());
            Assert.Empty(_sender.Sent.OfType<SyncArrow>());
            Assert.Empty(errors);
        }
    }
}
