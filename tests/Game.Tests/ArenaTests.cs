/*
 * Plays a small arena through server messages: a black and a white monster at y = -4 and y = 4
 * between their summoners. Start sends TeamInfo and ArenaInfo and begins Black's turn. Tests then
 * feed ShotResult and BeginNextTurn messages and check positions, HP, deaths, revives, buffs and
 * the FinishTurn messages sent back. Other tests drive input, either directly on an actor or
 * through the engine's mouse and a raycast ground. They also check the guide line's material, the
 * drag-hint search and the faint camera zoom. Protocol Y becomes world Z, as the position asserts
 * show.
 */
using System.Collections.Generic;
using Cameras;
using Common.StaticInfo;
using Dratavex.Network.Protocol;
using Pool.Info;
using UnityEngine;
using Xunit;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;

namespace Game.Tests
{
    public class ArenaTests : ArenaTestBase
    {
        /// <summary>
        /// Serials: summoners 1 and 2, monsters 11 and 21. The monsters' table ids, 101 and 102,
        /// are set in ArenaInfo.
        /// </summary>
        private const int BlackSummoner = 1;
        private const int BlackMonster = 11;
        private const int WhiteSummoner = 2;
        private const int WhiteMonster = 21;

        private static ArenaInfo ArenaInfo()
        {
            // The summoners come from Arena; each side gets one 100-HP monster, Black at y = -4
            // and White at y = 4.
            var arena = Arena(BlackSummoner, WhiteSummoner);
            arena.TeamBlack.Monsters.Add(Monster(BlackMonster, 101, TeamType.Black, 0, -4, 100));
            arena.TeamWhite.Monsters.Add(Monster(WhiteMonster, 102, TeamType.White, 0, 4, 100));
            return arena;
        }

        private static ShotResult.Types.PositionInfo Position(int frame, float y, float directionY, float speed)
        {
            // Every step belongs to BlackMonster and stays on x = 0, so only y and the facing
            // change.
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
            // The monster starts at y = -4 moving up at speed 30, is at y = 3 turned back at speed
            // 10 by frame 10, and rests at y = 1 at frame 20.
            shot.Positions.Add(Position(0, -4, 1, 30));
            shot.Positions.Add(Position(10, 3, -1, 10));
            shot.Positions.Add(Position(20, 1, -1, 0));
            // With damage 0 no hit is added, so the turn is a shot that misses.
            if (damage > 0)
            {
                shot.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 10, TargetSerial = WhiteMonster, Damage = damage, HitPoint = new Vector2 { X = 0, Y = 3.5f } });
            }
            // The syncs give the end state. For example, Shot(30) leaves Black at y = 1 with 100
            // HP and White at y = 4 with 70 HP.
            shot.MonsterSyncInfos.Add(Sync(BlackMonster, 0, 1, 100));
            shot.MonsterSyncInfos.Add(Sync(WhiteMonster, 0, 4, 100 - damage));
            return shot;
        }

        private void Start()
        {
            // The team goes out before the arena info.
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(ArenaInfo());
            BeginTurn(Turn(TeamType.Black, BlackMonster));
        }

        [Fact]
        public void ArenaBuiltFromArenaInfoPlaysAShotResult()
        {
            Start();
            Assert.Equal(1, _arena.TurnCount);
            Assert.Equal(BlackMonster, _arena.CurrentTurnActor.Serial);
            // ArenaInfo's y values -4 and 4 come out as world z.
            Assert.Equal(new Vector3(0, 0, -4), Actor(BlackMonster).transform.position);
            Assert.Equal(new Vector3(0, 0, 4), Actor(WhiteMonster).transform.position);

            PlayTurn(Shot(30));

            // The black monster ends at the last sync's y = 1; the white monster keeps y = 4 and
            // loses the 30 damage.
            Assert.Equal(new Vector3(0, 0, 1), Actor(BlackMonster).transform.position);
            Assert.Equal(70, Actor(WhiteMonster).Hp);
            Assert.Equal(100, Actor(BlackMonster).Hp);
            // The first FinishTurn carries turn count 1, the turn the shot played in.
            Assert.Equal(1, ((FinishTurn)_sender.Sent.Find(m => m is FinishTurn)).TurnCount);

            BeginTurn(Turn(TeamType.White, WhiteMonster));
            Assert.Equal(2, _arena.TurnCount);
            Assert.Equal(Common.Types.TeamType.White, _arena.CurrentTurnTeam);
            Assert.Equal(WhiteMonster, _arena.CurrentTurnActor.Serial);
        }

        [Fact]
        public void ShotTurnEndsWhenATeamHasNoSummoner()
        {
            var arena = ArenaInfo();
            // With White's summoner removed, the shot must still play and the turn must still end.
            arena.TeamWhite.Summoner = null;
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(arena);
            BeginTurn(Turn(TeamType.Black, BlackMonster));

            PlayTurn(Shot(30));

            Assert.Equal(70, Actor(WhiteMonster).Hp);
            Assert.False(_arena.IsTurnProcessing);
        }

        [Fact]
        public void ShotNamingAMonsterSerialNotHereIsPlayedAndItsTurnFinishes()
        {
            Start();
            var shot = Shot(30);
            // Serial 99 is in neither team, yet the hit on WhiteMonster is applied and the current
            // actor stays BlackMonster.
            shot.MonsterSerial = 99;

            PlayTurn(shot);

            Assert.Equal(70, Actor(WhiteMonster).Hp);
            Assert.Equal(BlackMonster, _arena.CurrentTurnActor.Serial);
        }

        [Fact]
        public void SkippedTurnWithAResultOfAnUnknownSkillSerialStillFinishes()
        {
            Start();
            PlayTurn(Shot(30));

            var skipped = SkippedTurn(TeamType.White);
            // Attaches skill results under serial 99, which matches no skill here; the skipped
            // turn must still send its FinishTurn, making two.
            skipped.SkipTurnResult.SkillResults.Add(99, new SkillResultInfoList());
            PlayTurn(skipped);

            Assert.Equal(2, _sender.Sent.FindAll(m => m is FinishTurn).Count);
        }

        /// <summary>
        /// Nine monsters whose 10-unit boxes cover the whole field that the drag hint is drawn on.
        /// </summary>
        [Fact]
        public void ShotDragHintPositionIsStillFoundWhenTheActorsCoverTheField()
        {
            var walls = GameObject.Find("Walls").transform;
            // Left and Right are added to the walls BuildStage made, which hold only Top and
            // Bottom.
            new GameObject("Left").transform.SetParent(walls);
            new GameObject("Right").transform.SetParent(walls);
            var arena = Arena(BlackSummoner, WhiteSummoner);
            int serial = BlackMonster;
            // A 3 by 3 grid at x -6.5, 0, 6.5 and y -10, 0, 10 gives serials 11 to 19, so the
            // first is BlackMonster and can take the turn.
            foreach (var x in new[] { -6.5f, 0, 6.5f })
            {
                foreach (var y in new[] { -10f, 0, 10f })
                {
                    arena.TeamBlack.Monsters.Add(Monster(serial++, 101, TeamType.Black, x, y, 100));
                }
            }
            Deliver(new TeamInfo { Team = TeamType.Black });
            Deliver(arena);
            BeginTurn(Turn(TeamType.Black, BlackMonster));

            // Starts at positive infinity, so InRange fails if the search never assigns it.
            var position = Vector3.positiveInfinity;
            // The search runs on a background thread and Join waits at most 5000 ms. A search that
            // never ends fails the assert instead of blocking, and the thread does not keep the
            // process alive.
            var search = new System.Threading.Thread(() => position = ArenaHelper.GetShotDraggablePosition()) { IsBackground = true };
            search.Start();

            Assert.True(search.Join(5000));
            Assert.InRange(position.x, -11.25f, 11.25f);
            Assert.InRange(position.z, -15f, 15f);
        }

        [Fact]
        public void ActorOfTheDefaultInputTypeBuildsTheGuideLineWithItsHeadMaskedToTheMoveWidth()
        {
            Start();

            var head = PrivateFields.Field<Renderer>(Object.FindObjectOfType<GuideLineRenderer>(), "_headRenderer");
            // No input type is set before Start, so this checks the default, Old.
            Assert.Equal(Common.Types.InputType.Old, GameManager.Instance.UserConfig.InputType);
            Assert.Equal(Common.StaticInfo.StaticInfoManager.Instance.ArrowInfo.GuideLine.MoveWidth, head.material.GetFloat("_MaskWidth"));
        }

        [Fact]
        public void MonsterAtZeroHpDiesAtTheTurnEndAndItsDeathHitsItsSummoner()
        {
            Start();
            // Records every OnDead call, so the equality below also proves the monster died
            // exactly once.
            var dead = new List<int>();
            Actor(WhiteMonster).OnDead += actor => dead.Add(actor.Serial);

            // Shot(100) brings WhiteMonster's synced HP to 0.
            PlayTurn(Shot(100));

            Assert.True(Actor(WhiteMonster).IsDead);
            Assert.Equal(new[] { WhiteMonster }, dead);
            // 300 is the summoner HP given in Arena.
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
            // White's revive countdown holds WhiteMonster for 1 turn, so it is still dead after
            // this skipped turn.
            waiting.ReviveRemainTurn.WhiteTeam.Add(new SerialTurnPair { Serial = WhiteMonster, Turn = 1 });
            PlayTurn(waiting);
            Assert.True(Actor(WhiteMonster).IsDead);
            PlayTurn(SkippedTurn(TeamType.Black));

            // After Black's skipped turn, White's turn begins with the monster back, at its full
            // 100 HP and able to shoot.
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
            // Two frames give the delivered buff time to reach the actor.
            RunFrames(2);
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);

            PlayTurn(Shot(0));
            // The buff survives Black's shot turn and White's skipped turn, but not Black's next
            // turn, so only turns of the owner's team count against it.
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);
            PlayTurn(SkippedTurn(TeamType.White));
            Assert.True(Actor(BlackMonster).IsStrongNormalHit);

            PlayTurn(SkippedTurn(TeamType.Black));
            Assert.False(Actor(BlackMonster).IsStrongNormalHit);
        }

        [Fact]
        public void DragStartsOnlyFromAPressOnTheMonsterWhoseTurnItIs()
        {
            // Set before Start, so the arena is built with this input type rather than the
            // default.
            GameManager.Instance.UserConfig.InputType = Common.Types.InputType.OrderByy;
            Start();
            var shooter = Actor(BlackMonster);
            Vector3 direction, position;
            float speedRate;

            // A press at a point away from the shooter, with serial 0, starts no drag, so Release
            // reports nothing.
            shooter.Press(new Vector3(3, 0, 1.5f), 0);
            shooter.Drag(new Vector3(3, 0, -1.5f), 0);
            Assert.False(shooter.Release(new Vector3(3, 0, -1.5f), out direction, out speedRate, out position));

            // Pressed on the shooter's own position with its serial and dragged back from z = -4
            // to z = -6. The shot points the other way, along +z, which is Vector3.forward.
            shooter.Press(shooter.transform.position, BlackMonster);
            shooter.Drag(new Vector3(0, 0, -6), BlackMonster);
            Assert.True(shooter.Release(new Vector3(0, 0, -6), out direction, out speedRate, out position));
            Assert.Equal(Vector3.forward, direction);
        }

        /// <summary>
        /// The arena scene's ground, which the pointer's ray meets: a sphere so large that its top
        /// is flat around the field, on the layer the input reads. The pointer is pressed on our
        /// monster and dragged back behind it, still held.
        /// </summary>
        private void PressOurMonsterAndDragBack()
        {
            // A sphere of radius 1000 centred at y = -1000 has its top at y = 0, the height of the
            // actors.
            var ground = new GameObject("Ground");
            ground.layer = LayerMask.NameToLayer("InputRaycastable");
            ground.transform.position = new Vector3(0, -1000, 0);
            ground.AddComponent<SphereCollider>().radius = 1000;
            GameManager.Instance.UserConfig.InputType = Common.Types.InputType.OrderByy;
            Start();
            var camera = CameraManager.Instance.GetActiveCamera();
            var input = Object.FindObjectOfType<Input.InputHandler>();

            // The pointer goes to the monster's screen point and is held until the input handler
            // reports Sliding.
            UnityEngine.Input.mousePosition = camera.WorldToScreenPoint(Actor(BlackMonster).transform.position);
            UnityEngine.Input.PressMouseButton(0);
            RunUntil(() => input.CurrentState == Input.InputHandler.State.Sliding);
            // Moves the held pointer behind the monster, to z = -7, and gives it three frames to
            // register the drag.
            UnityEngine.Input.mousePosition = camera.WorldToScreenPoint(new Vector3(0, 0, -7));
            RunFrames(3);
        }

        [Fact]
        public void PointerPressedOnOurMonsterDraggedBackAndReleasedSendsTheShot()
        {
            PressOurMonsterAndDragBack();
            UnityEngine.Input.ReleaseMouseButton(0);
            RunUntil(() => _sender.Sent.Exists(m => m is ShotInfo));

            var shot = (ShotInfo)_sender.Sent.Find(m => m is ShotInfo);
            Assert.Equal(BlackMonster, shot.MonsterSerial);
            // Pulled back down the field, so the shot goes up it, with direction Y close to 1.
            Assert.InRange(shot.Direction.Y, 0.99f, 1f);
        }

        /// <summary>
        /// At 60 frames a second and a fixed step of 0.02 s, one frame in six runs no fixed step; a
        /// frame after the time scale went to 0 runs none either, and the release falls in it.
        /// </summary>
        [Fact]
        public void ShotReleasedInAFrameWithNoFixedStepIsStillSent()
        {
            PressOurMonsterAndDragBack();
            // With the time scale at 0 the next frame runs no fixed step. The release falls in the
            // frame after it, and the time scale is put back afterwards.
            Time.timeScale = 0f;
            RunFrames(1);
            UnityEngine.Input.ReleaseMouseButton(0);
            RunFrames(1);
            Time.timeScale = 1f;
            RunUntil(() => _sender.Sent.Exists(m => m is ShotInfo));

            Assert.Equal(BlackMonster, ((ShotInfo)_sender.Sent.Find(m => m is ShotInfo)).MonsterSerial);
        }

        /// <summary>
        /// The shared curves asset holds the faint zoom: in to the close-up by half a second, back
        /// home by one. The faint comes once the arena's opening zoom has run.
        /// </summary>
        [Fact]
        public void FaintZoomClosesOnTheSummonerAndIsBackHomeWhenItsCurveEnds()
        {
            var curves = new AnimationCurves();
            var zoomId = StaticInfoManager.Instance.DirectingInfo.CameraZoom.SummonerFaint;
            // The curve rises from 0 to 1 at 0.5 s and falls back to 0 at 1 s. It is registered
            // before Start, so the arena picks up this asset.
            curves.CameraZooms.Add(new CameraZoom { Id = zoomId, Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)) });
            Resources.Register("static_data/common/ScriptableObject/AnimationCurves", curves);
            Start();
            // Sixty frames let the arena's opening zoom finish before the faint begins.
            RunFrames(60);
            var rig = CameraManager.Instance.Director.transform;
            var home = rig.position;

            Actor(WhiteSummoner).SummonerFaintController.SetFaintTurn(2);
            // Thirty-one frames take the curve just past its peak, so the rig must be within 0.5
            // of the point ZoomDistance above the summoner.
            RunFrames(31);
            Assert.InRange(Vector3.Distance(Actor(WhiteSummoner).transform.position + Vector3.up * CameraManager.Instance.Director.ZoomDistance, rig.position), 0f, 0.5f);

            // Thirty-one more frames pass the curve's end, so the rig must be exactly back at its
            // home position.
            RunFrames(31);
            Assert.Equal(home, rig.position);
        }
    }
}
