using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
        private const int TrainingMission = 99;
        private const long Pid = 42;

        private readonly int _port = FreePort();
        private Process _server;
        private NetClient _client;
        private ArenaController _arenaController;

        public GameServerTests()
        {
            RegisterSkill<Skill.StatusDelta>("prefab/Skill/StatusDelta");
            _server = StartGameServer(_port);
        }

        void IDisposable.Dispose()
        {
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
        /// Enters the arena as ArenaSceneContext does, with the player the lobby signed in, ends
        /// the countdown as the battle screen does once the room has come, and waits for the turn.
        /// </summary>
        private void Enter()
        {
            MyInfo.Instance.Pid = Pid;
            Connect();
            _client.Send(new WhoAmI { Pid = Pid }, true);
            StartCountdownAndWaitForTurn(1);
        }

        private void StartCountdownAndWaitForTurn(int turn)
        {
            Live(() => _arena.RoomId != 0);
            _arenaController.SetCountdownFinish();
            Live(() => _arena.TurnCount == turn && !_arena.IsChangeTurnProcessing);
        }

        /// <summary>
        /// The match the lobby hands out: this player first, so on Black, against a second one.
        /// </summary>
        private static void Matched()
        {
            MyInfo.Instance.MatchType = ArenaMatchType.Reservation;
            MyInfo.Instance.NormalMatchInfo = new MatchInfo
            {
                ArenaToken = Guid.NewGuid().ToString("N"),
                Player1 = new SimplePlayerInfo { oidAccount = Pid },
                Player2 = new SimplePlayerInfo { oidAccount = Pid + 1 },
            };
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

            Release(shooter, target);
            Live(() => _arena.TurnCount == 2 && !_arena.IsChangeTurnProcessing);

            var move = StaticInfoManager.Instance.MoveInfos[int.Parse(shooter.Info.ActorInfo.MoveInfoId)];
            var damage = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(shooter.Id, shooter.Level)).HitDamage;
            Assert.Equal(hp - damage, target.Hp);
            Assert.InRange((target.transform.position - shooter.transform.position).magnitude, 0f, move.AttackSize + target.Info.ActorInfo.DefenseSize);
            return target;
        }

        /// <summary>
        /// Stops the server and starts it again on the rooms it saved, ours changed as given; the
        /// lost session reloads the arena scene, which reconnects with ReconnectInfo.
        /// </summary>
        private void RestartServerAndReconnect(Action<ArenaInfo> change, int turn)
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
            StartCountdownAndWaitForTurn(turn);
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

        [Fact]
        public void MatchedArenaPlaysABuffAndAShotThatHits()
        {
            Matched();
            Enter();

            Assert.Equal(TeamType.Black, MyInfo.Instance.Team);
            CastBuffOnShooter();
            ShootNearestEnemy();
            Assert.Equal(TeamType.White, _arena.CurrentTurnTeam);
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
        /// The lost session reloads the arena scene, which reconnects with ReconnectInfo.
        /// </summary>
        [Fact]
        public void RestartedGameServerGivesTheReconnectingClientItsRoomBack()
        {
            Matched();
            Enter();
            int roomId = _arena.RoomId;
            var target = ShootNearestEnemy();
            int serial = target.Serial;
            int hp = target.Hp;
            RestartServerAndReconnect(arena => { }, 2);

            Assert.Equal(roomId, _arena.RoomId);
            Assert.Equal(hp, Actor(serial).Hp);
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

            [Event(EventAttributeType.OnStageEnd)]
            private void OnStageEnd(OnStageEndParam param)
            {
                Won = param.WonTeam;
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
