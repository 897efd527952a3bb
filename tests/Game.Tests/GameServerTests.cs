using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Events;
using Game.Controllers;
using Google.Protobuf;
using Net;
using Net.WWW.Model;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.LiveLoop;
using TeamType = Common.Types.TeamType;

namespace Game.Tests
{
    /// <summary>
    /// The arena played against stubs/GameServer over the loopback, with the arena's controllers
    /// joined to the session as the arena scene joins them, and the user's taps handed to the
    /// touch handlers as the input handler hands them on.
    /// </summary>
    public class GameServerTests : ArenaTestBase, IDisposable
    {
        private const int TutorialMission = 1;
        private const int TrainingMission = 99;
        private const long Pid = 42;

        private readonly int _port = FreePort();
        private Process _server;
        private NetClient _client;
        private ArenaController _arenaController;
        private bool _matchUpShown;
        private OtherDevice _white;

        public GameServerTests()
        {
            RegisterSkill<Skill.StatusDelta>("prefab/Skill/StatusDelta");
            _server = StartGameServer(_port);
            EventSystem.Instance.Register(this);
        }

        void IDisposable.Dispose()
        {
            _white?.Dispose();
            _server.Kill();
            _server.Dispose();
            Dispose();
        }

        /// <summary>
        /// A new session on the arena, with the controllers ArenaSceneContext registers.
        /// </summary>
        private void Connect()
        {
            _dispatcher.ClearAllHandlers();
            _client = NetClient.Create(_dispatcher);
            _arenaController = new ArenaController(_client, _arena);
            _dispatcher.RegisterHandler(new SessionController(_client));
            _dispatcher.RegisterHandler(_arenaController);
            _dispatcher.RegisterHandler(new GameLogicController(_client, _arena));
            _dispatcher.RegisterHandler(new SingleArenaController(_client, _arena));
            _dispatcher.RegisterHandler(new RecoveryController(_client, _arenaController, _arena, _dispatcher));
            Assert.Equal(ConnectResult.Success, Task.Run(() => _client.Connect("127.0.0.1", _port)).Result);
        }

        /// <summary>
        /// Enters the arena as ArenaSceneContext does, with the player the lobby signed in, and
        /// waits for the turn; the other device of a match is ready after us, once our ArenaReady
        /// has gone out in the frame after the match-up.
        /// </summary>
        private void Enter()
        {
            MyInfo.Instance.Pid = Pid;
            Connect();
            _client.Send(new WhoAmI { Pid = Pid }, true);
            if (_white != null)
            {
                int frames = 0;
                Live(() => _matchUpShown && ++frames > 1);
                _white.Ready();
            }
            WaitForTurn(1);
        }

        private void WaitForTurn(int turn)
        {
            Live(() => _arena.TurnCount == turn && !_arena.IsChangeTurnProcessing);
        }

        /// <summary>
        /// The battle screen ends the countdown once the room's match-up has been shown.
        /// </summary>
        [Event(EventAttributeType.OnArenaMatchResult)]
        private void OnArenaMatchResult(OnArenaMatchResultParam param)
        {
            _arenaController.SetCountdownFinish();
            _matchUpShown = true;
        }

        /// <summary>
        /// The match the lobby hands out: this player first, so on Black, against the other device.
        /// </summary>
        private void Matched()
        {
            MyInfo.Instance.MatchType = ArenaMatchType.Reservation;
            MyInfo.Instance.NormalMatchInfo = new MatchInfo
            {
                ArenaToken = Guid.NewGuid().ToString("N"),
                Player1 = new SimplePlayerInfo { oidAccount = Pid },
                Player2 = new SimplePlayerInfo { oidAccount = Pid + 1 },
            };
            _white = new OtherDevice(_port, MyInfo.Instance.NormalMatchInfo);
        }

        private void Live(Func<bool> done)
        {
            RunFramesUntil(() =>
            {
                _dispatcher.PollMessage(false);
                return done();
            });
        }

        /// <summary>
        /// Presses the team's buff skill on the battle screen and picks the shooter as its target.
        /// </summary>
        private void CastBuffOnShooter()
        {
            var shooter = _arena.CurrentTurnActor;
            int skillId = BuffSkill().Id;
            Assert.False(shooter.IsStrongNormalHit);

            _arenaController.OnPressActiveSkill(skillId);
            Assert.True(_arena.OnActiveToggledInstantSkill(shooter.Serial));
            _arenaController.OnActiveToggledInstantSkill(shooter.Serial);
            var skill = GameObject.Find("Skills").GetComponentInChildren<Skill.StatusDelta>(true);
            Live(() => skill.Serial != 0);

            Assert.True(shooter.IsStrongNormalHit);
        }

        private Common.StaticData.Skill.SkillInfo BuffSkill()
        {
            return _arena.GetTeamSkillList(TeamType.Black).Select(skill => StaticInfoManager.Instance.SkillInfos[skill.Id])
                .First(info => info is Common.StaticData.Skill.StatusDelta);
        }

        private static Actor NearestEnemy(Actor shooter)
        {
            return Actors().Where(actor => actor.Team != shooter.Team && !actor.IsSummoner)
                .OrderBy(actor => (actor.transform.position - shooter.transform.position).magnitude).First();
        }

        private void Release(Actor shooter, Actor target)
        {
            var aim = (target.transform.position - shooter.transform.position).normalized;
            _arena.OnShotReleased(aim, 1f, shooter.transform.position);
            _arenaController.OnShotReleased(aim, 1f, shooter.transform.position);
        }

        /// <summary>
        /// Aims the shooter at the nearest enemy monster with full power and plays the shot until
        /// the next turn begins; returns the enemy.
        /// </summary>
        private Actor ShootNearestEnemy()
        {
            var shooter = _arena.CurrentTurnActor;
            var target = NearestEnemy(shooter);
            int hp = target.Hp;

            int turn = _arena.TurnCount;
            Release(shooter, target);
            WaitForTurn(turn + 1);

            var move = StaticInfoManager.Instance.MoveInfos[int.Parse(shooter.Info.ActorInfo.MoveInfoId)];
            var damage = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(shooter.Id, shooter.Level)).HitDamage;
            Assert.Equal(hp - damage, target.Hp);
            Assert.InRange((target.transform.position - shooter.transform.position).magnitude, 0f, move.AttackSize + target.Info.ActorInfo.DefenseSize);
            return target;
        }

        /// <summary>
        /// Stops the server and starts it again on the rooms it saved, ours changed as given; the
        /// lost session reloads the arena scene, which reconnects with ReconnectInfo. Returns the
        /// saved room's sync of our team.
        /// </summary>
        private PlayerSyncInfo RestartServerAndReconnect(Action<ArenaInfo> change, int turn)
        {
            _server.Kill();
            _server.WaitForExit();
            string path = Path.Combine(Path.GetTempPath(), "GameServer", _port.ToString(), _arena.RoomId + ".room");
            var messages = new List<IMessage>();
            using (var file = File.OpenRead(path))
            {
                IMessage message;
                while ((message = MessageFrame.ReadAsync(file).Result) != null)
                {
                    messages.Add(message);
                }
            }
            change((ArenaInfo)messages[1]);
            using (var file = File.Create(path))
            {
                messages.ForEach(message => MessageFrame.Write(file, message));
            }

            SceneManager.LoadScene("Arena");
            EngineLoop.RunFrame();
            BuildScene();
            RegisterSkill<Skill.StatusDelta>("prefab/Skill/StatusDelta");
            _arena = ArenaEntity.CreateArena();
            _server = StartGameServer(_port);
            Connect();
            _client.Send(new ReconnectInfo { Pid = MyInfo.Instance.Pid }, true);
            WaitForTurn(turn);
            return (PlayerSyncInfo)messages[2];
        }

        [Fact]
        public void TrainingRoomHoldsTheMissionsSkillsAndPlaysABuffAndAShotThatHits()
        {
            MyInfo.Instance.MatchType = ArenaMatchType.Mission;
            MyInfo.Instance.SelectedMissionId = TrainingMission;
            Enter();

            var mission = (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[TrainingMission];
            Assert.Equal(mission.Skills.Select(skill => skill.Id), _arena.GetTeamSkillList(TeamType.Black).Select(skill => skill.Id));
            Assert.All(Actors(), actor => Assert.True(StaticInfoManager.Instance.ActorTable.IsExist(new IntegerKeyType(actor.Id, actor.Level))));
            CastBuffOnShooter();
            ShootNearestEnemy();
        }

        /// <summary>
        /// The tutorial names no AI, so no one plays White: its turn is skipped and ours comes back.
        /// The White monster that our first shot fells is taken up at White's turn and comes back
        /// at the next, in the room as in the client: our shot between goes through where it lies.
        /// </summary>
        [Fact]
        public void TutorialsTurnOfTheSideNoOnePlaysIsSkippedAndItsFelledMonsterComesBackAfterItsCapsule()
        {
            MissionTests.RegisterMissionStateMessage();
            MyInfo.Instance.MatchType = ArenaMatchType.SingleArena;
            MyInfo.Instance.SelectedMissionId = TutorialMission;
            Enter();
            var shooter = _arena.CurrentTurnActor;
            int serial = NearestEnemy(shooter).Serial;
            int hit = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(shooter.Id, shooter.Level)).HitDamage;
            RestartServerAndReconnect(arena => arena.TeamWhite.Monsters.Single(monster => monster.MonsterUid == serial).Hp = hit, 1);

            Release(_arena.CurrentTurnActor, Actor(serial));
            WaitForTurn(3);
            Assert.Equal(TeamType.Black, _arena.CurrentTurnTeam);
            Assert.True(Actor(serial).IsDead);

            Release(_arena.CurrentTurnActor, Actor(serial));
            WaitForTurn(5);
            Assert.False(Actor(serial).IsDead);
            float hp = 0;
            RestartServerAndReconnect(arena => hp = arena.TeamWhite.Monsters.Single(monster => monster.MonsterUid == serial).Hp, 5);
            Assert.Equal(Actor(serial).MaxHp, hp);
        }

        /// <summary>
        /// The other device, ready after ours, finishes each turn as soon as the shot comes, before
        /// ours has played it out; every turn waits for both, and each counts the room's turns.
        /// Its connection lost, we are told.
        /// </summary>
        [Fact]
        public void MatchedArenaOfTwoDevicesPlaysABuffAndSixTurnsOfShots()
        {
            var ends = new StageEnds();
            EventSystem.Instance.Register(ends);
            Matched();
            Enter();

            Assert.Equal(TeamType.Black, MyInfo.Instance.Team);
            CastBuffOnShooter();
            ShootNearestEnemy();
            for (int turn = 2; turn <= 6; ++turn)
            {
                if (turn % 2 == 0)
                    _white.Shoot();
                else
                    Release(_arena.CurrentTurnActor, NearestEnemy(_arena.CurrentTurnActor));
                WaitForTurn(turn + 1);
            }

            Live(() => _white.Turns.Count == 7);
            Assert.Equal(Enumerable.Range(0, 7).Select(turn => (TeamType)(turn % 2)), _white.Turns.Select(turn => (TeamType)turn.CurrentTurnTeam));
            Assert.Equal(TeamType.Black, _arena.CurrentTurnTeam);
            _white.Dispose();
            Live(() => ends.ConnectionLost);
        }

        /// <summary>
        /// The emotion button sends the speech; the summoner speaks only when the server hands it
        /// back.
        /// </summary>
        [Fact]
        public void EmotionPressedComesBackAsOurSummonersSpeech()
        {
            Matched();
            Enter();
            var summoner = Actors().Single(actor => actor.IsSummoner && actor.Team == TeamType.Black);
            MyInfo.Instance.Playerinfo = new PlayerInfoModel { SummonerId = summoner.Id };
            var speeches = new Speeches();
            EventSystem.Instance.Register(speeches);

            _arenaController.OnEmotionButtonDown(0);
            Live(() => speeches.Said != null);

            Assert.Equal(TeamType.Black, speeches.Said.Team);
            Assert.Equal(StaticInfoManager.Instance.EmotionInfos[summoner.Id].States[0].Id, speeches.Said.StateInfo.Id);
        }

        /// <summary>
        /// The lost session reloads the arena scene, which reconnects with ReconnectInfo; the
        /// recovery replays our turn under way and leaves the room's MP and cool times.
        /// </summary>
        [Fact]
        public void RestartedGameServerGivesTheReconnectingClientItsRoomBack()
        {
            Matched();
            Enter();
            int roomId = _arena.RoomId;
            CastBuffOnShooter();
            var sync = RestartServerAndReconnect(arena => { }, 1);
            var skills = PrivateFields.Field<SkillActivator>(_arena, "_skillActivator");

            Assert.Equal(roomId, _arena.RoomId);
            Assert.Equal(sync.Mana, skills.MyMp);
            var coolTime = sync.CoolTimes.Single();
            Assert.Equal(coolTime.CoolTime, PrivateFields.Field<Dictionary<int, int>>(skills, "_coolTimes")[coolTime.Id]);
            ShootNearestEnemy();
            Assert.Equal(TeamType.White, _arena.CurrentTurnTeam);
        }

        /// <summary>
        /// The buff skill pressed before the shot has no target picked: it goes with the shot,
        /// which casts it on the shooter and pays its MP.
        /// </summary>
        [Fact]
        public void SkillPressedBeforeTheShotIsCastWithIt()
        {
            Matched();
            Enter();
            var shooter = _arena.CurrentTurnActor;
            var buff = BuffSkill();
            var skills = PrivateFields.Field<SkillActivator>(_arena, "_skillActivator");
            int mp = skills.MyMp;

            _arenaController.OnPressActiveSkill(buff.Id);
            Assert.Equal(new[] { buff.Id }, _arena.GetReservedSkillId());
            ShootNearestEnemy();

            Assert.True(shooter.IsStrongNormalHit);
            Assert.Equal(mp - buff.UsingCost, skills.MyMp);
            Assert.Empty(_arena.GetReservedSkillId());
        }

        /// <summary>
        /// Late in a match (the saved room's enemy summoner down to what a monster's death costs
        /// it, and the nearest enemy monster to one hit), the shot that kills the monster fells
        /// the summoner: the match ends in our win.
        /// </summary>
        [Fact]
        public void ShotThatFellsTheEnemySummonerEndsTheMatch()
        {
            Matched();
            Enter();
            var shooter = _arena.CurrentTurnActor;
            var target = NearestEnemy(shooter);
            int serial = target.Serial;
            RestartServerAndReconnect(arena =>
            {
                arena.TeamWhite.Monsters.Single(monster => monster.MonsterUid == serial).Hp = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(shooter.Id, shooter.Level)).HitDamage;
                arena.TeamWhite.Summoner.Hp = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(target.Id, target.Level)).ReduceSummonerHpWhenDead;
            }, 1);
            var ends = new StageEnds();
            EventSystem.Instance.Register(ends);

            Release(_arena.CurrentTurnActor, Actor(serial));
            Live(() => ends.Won != null);

            Assert.Equal(TeamType.Black, ends.Won);
            Assert.True(Actors().Single(actor => actor.IsSummoner && actor.Team == TeamType.White).IsDead);
        }

        private class StageEnds
        {
            public TeamType? Won;
            public bool ConnectionLost;

            [Event(EventAttributeType.OnStageEnd)]
            private void OnStageEnd(OnStageEndParam param)
            {
                Won = param.WonTeam;
            }

            [Event(EventAttributeType.OnLostConnection)]
            private void OnLostConnection(OnLostConnectionParam param)
            {
                ConnectionLost = true;
            }
        }

        /// <summary>
        /// The other device of the match, on White, as its client speaks to the server: it keeps
        /// the turns begun, shoots its turn's monster at our side, and finishes a shot's turn with
        /// the count of turns begun as soon as the shot comes.
        /// </summary>
        private sealed class OtherDevice : IDisposable
        {
            private readonly TcpClient _client = new TcpClient();
            private readonly long _pid;
            public readonly ConcurrentQueue<BeginNextTurn> Turns = new ConcurrentQueue<BeginNextTurn>();

            public OtherDevice(int port, MatchInfo match)
            {
                _pid = match.Player2.oidAccount;
                _client.Connect(IPAddress.Loopback, port);
                var stream = _client.GetStream();
                Send(new WhoAmI { Pid = _pid });
                Send(new ReservedMatch { ArenaToken = match.ArenaToken, OidAccount1 = match.Player1.oidAccount, OidAccount2 = match.Player2.oidAccount });
                while (!(MessageFrame.ReadAsync(stream).Result is ArenaInfo))
                {
                }
                Task.Run(async () =>
                {
                    IMessage message;
                    while ((message = await MessageFrame.ReadAsync(stream)) != null)
                    {
                        if (message is BeginNextTurn)
                            Turns.Enqueue((BeginNextTurn)message);
                        else if (message is ShotResult)
                            Send(new FinishTurn { Pid = _pid, TurnCount = Turns.Count });
                    }
                });
            }

            public void Ready()
            {
                Send(new ArenaReady { Pid = _pid });
            }

            public void Shoot()
            {
                Send(new ShotInfo { Pid = _pid, MonsterSerial = Turns.Last().CurrentTurnSerial, Direction = new Dratavex.Network.Protocol.Vector2 { Y = -1f }, Power = 1f });
            }

            private void Send(IMessage message)
            {
                lock (_client)
                {
                    MessageFrame.Write(_client.GetStream(), message);
                }
            }

            public void Dispose()
            {
                _client.Close();
            }
        }

        private class Speeches
        {
            public OnEmotionSpeechParam Said;

            [Event(EventAttributeType.OnEmotionSpeech)]
            private void OnEmotionSpeech(OnEmotionSpeechParam param)
            {
                Said = param;
            }
        }
    }
}
