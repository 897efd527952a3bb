// Stands in for the game server's room: one match's arena, worked out from the shipped tables and
// kept by its players across connections. Each room is saved to a file of framed messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Actor;
using Common.StaticData.Mission;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Net;
using SkillResultInfo = Dratavex.Network.Protocol.SkillResultInfo;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;

namespace GameServer
{
    public class Room
    {
        private static readonly List<Room> _rooms = new List<Room>();
        private static string _folder;
        private static int _nextRoomId;
        private static int _nextSkillSerial;

        /// <summary>
        /// The request that opened the room: StartSingleArena names its mission, ReservedMatch its
        /// two players (the first plays Black).
        /// </summary>
        public readonly IMessage Origin;
        public readonly ArenaInfo Arena;
        private readonly PlayerSyncInfo _black;
        private readonly PlayerSyncInfo _white;
        public readonly List<ArenaSession> Sessions = new List<ArenaSession>();
        private readonly Dictionary<TeamType, int> _nextShooter = new Dictionary<TeamType, int>();

        /// <summary>
        /// Dead monsters that their team's turn start has taken up, as the client's capsules do;
        /// they come back at the team's next.
        /// </summary>
        private readonly HashSet<int> _captured = new HashSet<int>();

        /// <summary>
        /// The turn under way, sent again to a player who comes back; null until the first.
        /// </summary>
        public BeginNextTurn Turn;

        private Room(IMessage origin, ArenaInfo arena, PlayerSyncInfo black, PlayerSyncInfo white)
        {
            Origin = origin;
            Arena = arena;
            _black = black;
            _white = white;
        }

        private ArenaMissionInfo Mission
        {
            get
            {
                var start = Origin as StartSingleArena;
                return start == null ? null : (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[start.MissionId];
            }
        }

        public TeamType FirstTeam
        {
            get { return Mission == null ? TeamType.Black : (TeamType)Mission.FirstTurnTeam; }
        }

        private int TurnChangeMp
        {
            get { return Mission == null ? StaticInfoManager.Instance.MpInfo.TurnChange : Mission.TurnChangeMp; }
        }

        public static void Load(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            foreach (var path in Directory.GetFiles(folder, "*.room"))
            {
                var messages = new List<IMessage>();
                using (var file = File.OpenRead(path))
                {
                    IMessage message;
                    while ((message = MessageFrame.ReadAsync(file).Result) != null)
                    {
                        messages.Add(message);
                    }
                }
                var room = new Room(messages[0], (ArenaInfo)messages[1], (PlayerSyncInfo)messages[2], (PlayerSyncInfo)messages[3]);
                room.Turn = messages.Count > 4 ? (BeginNextTurn)messages[4] : null;
                _rooms.Add(room);
                _nextRoomId = Math.Max(_nextRoomId, room.Arena.RoomId);
            }
        }

        public void Save()
        {
            if (!_rooms.Contains(this))
            {
                return;
            }
            using (var file = File.Create(FilePath))
            {
                foreach (var message in new IMessage[] { Origin, Arena, _black, _white, Turn }.Where(m => m != null))
                {
                    MessageFrame.Write(file, message);
                }
            }
        }

        private string FilePath
        {
            get { return Path.Combine(_folder, Arena.RoomId + ".room"); }
        }

        public static Room Of(long pid)
        {
            return _rooms.Find(room => room.Has(pid));
        }

        public static Room Of(ReservedMatch match)
        {
            return _rooms.Find(room => (room.Origin as ReservedMatch)?.ArenaToken == match.ArenaToken);
        }

        /// <summary>
        /// A new room for the players, in place of the ones they were in. White's pid is 0 when no
        /// player plays White.
        /// </summary>
        public static Room Open(IMessage origin, long blackPid, long whitePid)
        {
            foreach (var old in _rooms.Where(room => room.Has(blackPid) || (whitePid != 0 && room.Has(whitePid))).ToList())
            {
                old.Close();
            }
            var black = new PlayerSyncInfo { Pid = blackPid };
            var white = new PlayerSyncInfo { Pid = whitePid };
            var room = new Room(origin, new ArenaInfo(), black, white);
            room.Build(blackPid);
            _rooms.Add(room);
            return room;
        }

        public void Close()
        {
            _rooms.Remove(this);
            File.Delete(FilePath);
        }

        /// <summary>
        /// The pids of the players in the room; White's is left out when no player plays it.
        /// </summary>
        public IEnumerable<long> Players => new[] { _black.Pid, _white.Pid }.Where(pid => pid != 0);

        private bool Has(long pid)
        {
            return _black.Pid == pid || _white.Pid == pid;
        }

        public TeamType TeamOf(long pid)
        {
            return _black.Pid == pid ? TeamType.Black : TeamType.White;
        }

        public PlayerSyncInfo SyncOf(TeamType team)
        {
            return team == TeamType.Black ? _black : _white;
        }

        public void Broadcast(IMessage message)
        {
            foreach (var session in Sessions)
            {
                session.Send(message);
            }
        }

        /// <summary>
        /// A mission's room holds the first step's summons, where the mission has them, and the
        /// mission's skills, where it names them; otherwise each team is the tables' first summoner
        /// and every monster of the tables, with every skill of the tables.
        /// </summary>
        private void Build(long owner)
        {
            Arena.RoomId = ++_nextRoomId;
            Arena.OwnerPid = (ulong)owner;
            Arena.TeamBlack = new ArenaInfo.Types.TeamContext { Team = TeamType.Black, NickName = TeamType.Black.ToString(), PlayerLevel = 1 };
            Arena.TeamWhite = new ArenaInfo.Types.TeamContext { Team = TeamType.White, NickName = TeamType.White.ToString(), PlayerLevel = 1 };
            Arena.Center = new Vector2();
            Arena.Extens = new Vector2 { X = 6f, Y = 10f };

            var mission = Mission;
            var summons = mission?.StepInfos.FirstOrDefault()?.SummonInfos;
            if (summons != null && summons.Count > 0)
            {
                Summon(summons, 0);
                _black.Mana = _white.Mana = Math.Max(0, mission.StepInfos[0].StartMp);
            }
            else
            {
                int serial = 0;
                CreateTeam(Arena.TeamBlack, -1f, ref serial);
                CreateTeam(Arena.TeamWhite, 1f, ref serial);
            }

            var skills = mission != null && mission.Skills.Count > 0
                ? mission.Skills.Select(skill => new ArenaInfo.Types.Skill { Id = skill.Id, Level = skill.Level })
                : StaticInfoManager.Instance.SkillInfos.GetList().OrderBy(info => info.Id).Select(info => new ArenaInfo.Types.Skill { Id = info.Id, Level = 1 });
            foreach (var skill in skills)
            {
                Arena.TeamBlack.Skills.Add(skill);
                Arena.TeamWhite.Skills.Add(skill.Clone());
            }
        }

        private void Summon(List<SummonInfo> summons, int serial)
        {
            foreach (var summon in summons)
            {
                var team = (TeamType)summon.Team;
                var monster = CreateMonster(summon.Id, summon.Level, ++serial, team, summon.Position.X, summon.Position.Y);
                monster.Direction = new Vector2 { X = summon.Direction.X, Y = summon.Direction.Y };
                if (summon.Hp > 0)
                {
                    monster.Hp = summon.Hp;
                }
                Place(monster);
            }
        }

        /// <summary>
        /// The summoner stands at the team's end (side -1 near, 1 far), its monsters spread across
        /// the field halfway to the middle.
        /// </summary>
        private void CreateTeam(ArenaInfo.Types.TeamContext context, float side, ref int serial)
        {
            var actors = StaticInfoManager.Instance.ActorInfos.GetList().OrderBy(info => info.Id).ToList();
            var summoner = actors.First(info => info.Type == ActorType.Summoner);
            var monsters = actors.Where(info => info.Type == ActorType.Monster).ToList();
            Place(CreateMonster(summoner.Id, 1, ++serial, context.Team, 0f, side * 8f));
            for (int i = 0; i < monsters.Count; ++i)
            {
                float x = Arena.Extens.X * (2f * (i + 1) / (monsters.Count + 1) - 1f);
                Place(CreateMonster(monsters[i].Id, 1, ++serial, context.Team, x, side * 4f));
            }
        }

        private static ArenaInfo.Types.Monster CreateMonster(int id, int level, int serial, TeamType team, float x, float y)
        {
            return new ArenaInfo.Types.Monster
            {
                Id = id,
                Level = level,
                MonsterUid = serial,
                Team = team,
                Position = new Vector2 { X = x, Y = y },
                Direction = new Vector2 { X = 0f, Y = team == TeamType.Black ? 1f : -1f },
                Hp = Table(id, level).Hp,
            };
        }

        private void Place(ArenaInfo.Types.Monster monster)
        {
            if (IsSummoner(monster))
                Team(monster.Team).Summoner = monster;
            else
                Team(monster.Team).Monsters.Add(monster);
        }

        private static ActorTable Table(int id, int level)
        {
            return StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(id, level));
        }

        private static bool IsSummoner(ArenaInfo.Types.Monster monster)
        {
            return StaticInfoManager.Instance.ActorInfos[monster.Id].Type == ActorType.Summoner;
        }

        private ArenaInfo.Types.TeamContext Team(TeamType team)
        {
            return team == TeamType.Black ? Arena.TeamBlack : Arena.TeamWhite;
        }

        private IEnumerable<ArenaInfo.Types.Monster> Actors(TeamType team)
        {
            var context = Team(team);
            return context.Summoner == null ? context.Monsters : new[] { context.Summoner }.Concat(context.Monsters);
        }

        private IEnumerable<ArenaInfo.Types.Monster> Actors()
        {
            return Actors(TeamType.Black).Concat(Actors(TeamType.White));
        }

        /// <summary>
        /// The team whose summoner is down to 0 HP, which loses the match; null while both stand,
        /// and always in a mission, whose steps end it.
        /// </summary>
        public TeamType? Defeated
        {
            get
            {
                var summoners = Mission == null ? new[] { Arena.TeamBlack.Summoner, Arena.TeamWhite.Summoner } : new ArenaInfo.Types.Monster[0];
                return summoners.FirstOrDefault(summoner => summoner != null && summoner.Hp <= 0f)?.Team;
            }
        }

        public static TeamType Enemy(TeamType team)
        {
            return team == TeamType.Black ? TeamType.White : TeamType.Black;
        }

        /// <summary>
        /// The team's dead monsters are taken up, or come back at full HP once taken up, its MP
        /// rises by the turn's amount up to the table's maximum, its cool times count down, and its
        /// monsters shoot in turn. The turn of a mission's side that no player and no AI plays is
        /// skipped.
        /// </summary>
        public BeginNextTurn BeginTurn(TeamType team)
        {
            foreach (var monster in Team(team).Monsters.Where(m => m.Hp <= 0f))
            {
                if (_captured.Remove(monster.MonsterUid))
                    monster.Hp = Table(monster.Id, monster.Level).Hp;
                else
                    _captured.Add(monster.MonsterUid);
            }
            var sync = SyncOf(team);
            int mana = sync.Mana;
            sync.Mana = Math.Min(StaticInfoManager.Instance.MpInfo.MaxPoint, mana + TurnChangeMp);
            foreach (var coolTime in sync.CoolTimes)
            {
                coolTime.CoolTime = Math.Max(0, coolTime.CoolTime - 1);
            }

            var monsters = Team(team).Monsters;
            int next;
            _nextShooter.TryGetValue(team, out next);
            _nextShooter[team] = (next + 1) % monsters.Count;
            bool skipped = sync.Pid == 0 && Mission != null && string.IsNullOrEmpty(Mission.AIId);

            Turn = new BeginNextTurn
            {
                CurrentTurnTeam = team,
                CurrentTurnSerial = monsters[next % monsters.Count].MonsterUid,
                UtcStartTime = DateTime.UtcNow.ToBinary(),
                BlackTeamMp = _black.Mana,
                WhiteTeamMp = _white.Mana,
                NextTurnChangeMpAmount = TurnChangeMp,
                ReviveRemainTurn = new TeamSerialTurnPairs(),
                ShotRemainTurn = ShotRemainTurn(),
                TurnSkipped = skipped,
                SkipTurnResult = skipped ? new ShotResult() : null,
            };
            var delta = new BeginNextTurn.Types.MpDelta { Delta = sync.Mana - mana, Reason = (int)ChangeMpReason.ChangeTurn };
            (team == TeamType.Black ? Turn.BlackTeamMpDelta : Turn.WhiteTeamMpDelta).Add(delta);
            return Turn;
        }

        /// <summary>
        /// Every living monster is ready to shoot.
        /// </summary>
        private TeamSerialTurnPairs ShotRemainTurn()
        {
            var pairs = new TeamSerialTurnPairs();
            pairs.BlackTeam.AddRange(Arena.TeamBlack.Monsters.Where(m => m.Hp > 0f).Select(m => new SerialTurnPair { Serial = m.MonsterUid }));
            pairs.WhiteTeam.AddRange(Arena.TeamWhite.Monsters.Where(m => m.Hp > 0f).Select(m => new SerialTurnPair { Serial = m.MonsterUid }));
            return pairs;
        }

        /// <summary>
        /// The shooter leaves at the shot's power times its move table's top speed and slows as the
        /// table's damping says, along the shot's direction, until it stops, meets the field's
        /// edge, or reaches the first living enemy (its attack size and the enemy's defense size
        /// apart). That enemy takes the shooter's normal-hit damage from the actor table; a
        /// monster brought to 0 HP dies and takes its death's damage off its summoner. The skills
        /// reserved for the shot are cast first, as the client starts them before the shooter
        /// moves: each gets its serial and its results under that serial.
        /// </summary>
        public ShotResult Shoot(ShotInfo shot)
        {
            var shooter = Actors().First(m => m.MonsterUid == shot.MonsterSerial);
            var move = StaticInfoManager.Instance.MoveInfos[int.Parse(StaticInfoManager.Instance.ActorInfos[shooter.Id].MoveInfoId)];
            float length = (float)Math.Sqrt(shot.Direction.X * shot.Direction.X + shot.Direction.Y * shot.Direction.Y);
            var direction = new Vector2 { X = shot.Direction.X / length, Y = shot.Direction.Y / length };
            float speed = shot.Power * move.MaxMovingSpeed;
            float x = shooter.Position.X;
            float y = shooter.Position.Y;

            var result = new ShotResult { Pid = shot.Pid, MonsterSerial = shooter.MonsterUid };
            foreach (var skill in shot.SkillIds.Select(id => Spend(shooter.Team, id)).Where(skill => skill != null))
            {
                var active = new ShotResult.Types.ActiveSkillInfo { Serial = ++_nextSkillSerial, Id = skill.Id, Level = skill.Level };
                var results = new SkillResultInfoList();
                results.SkillResultInfos.AddRange(Results(skill, ShotSkillTarget(shooter, skill.Id)));
                result.ActiveSkillInfos.Add(active);
                result.SkillResults.Add(active.Serial, results);
            }
            result.Positions.Add(Position(0, shooter, x, y, direction, speed));
            int frame = 0;
            ArenaInfo.Types.Monster target = null;
            while (speed > 0f && target == null)
            {
                ++frame;
                x += direction.X * speed * UnityEngine.Time.fixedDeltaTime;
                y += direction.Y * speed * UnityEngine.Time.fixedDeltaTime;
                if (Math.Abs(x - Arena.Center.X) > Arena.Extens.X || Math.Abs(y - Arena.Center.Y) > Arena.Extens.Y)
                {
                    x = Math.Clamp(x, Arena.Center.X - Arena.Extens.X, Arena.Center.X + Arena.Extens.X);
                    y = Math.Clamp(y, Arena.Center.Y - Arena.Extens.Y, Arena.Center.Y + Arena.Extens.Y);
                    speed = 0f;
                }
                speed -= (speed / move.MaxMovingSpeed * (move.MaxDampingSpeed - move.MinDampingSpeed) + move.MinDampingSpeed) * UnityEngine.Time.fixedDeltaTime;
                target = Actors(Enemy(shooter.Team))
                    .Where(m => m.Hp > 0f && Distance(m, x, y) <= move.AttackSize + StaticInfoManager.Instance.ActorInfos[m.Id].DefenseSize)
                    .OrderBy(m => Distance(m, x, y))
                    .FirstOrDefault();
            }
            shooter.Position = new Vector2 { X = x, Y = y };
            shooter.Direction = direction;
            result.Positions.Add(Position(frame, shooter, x, y, direction, 0f));
            result.MonsterSyncInfos.Add(Sync(shooter));

            if (target != null)
            {
                var table = Table(shooter.Id, shooter.Level);
                int damage = IsSummoner(target) ? table.SummonerHitDamage : table.HitDamage;
                float toTarget = Distance(target, x, y);
                result.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo
                {
                    FrameCount = frame,
                    TargetSerial = target.MonsterUid,
                    Damage = damage,
                    HitPoint = new Vector2 { X = x + (target.Position.X - x) * move.AttackSize / toTarget, Y = y + (target.Position.Y - y) * move.AttackSize / toTarget },
                });
                Damage(target, damage);
                result.MonsterSyncInfos.Add(Sync(target));
            }
            return result;
        }

        private void Damage(ArenaInfo.Types.Monster target, float damage)
        {
            float absorbed = Math.Min(target.Shield, damage);
            target.Shield -= absorbed;
            target.Hp = Math.Max(0f, target.Hp - damage + absorbed);
            var summoner = Team(target.Team).Summoner;
            if (target.Hp <= 0f && !IsSummoner(target) && summoner != null)
            {
                summoner.Hp = Math.Max(0f, summoner.Hp - Table(target.Id, target.Level).ReduceSummonerHpWhenDead);
            }
        }

        private static float Distance(ArenaInfo.Types.Monster monster, float x, float y)
        {
            float dx = monster.Position.X - x;
            float dy = monster.Position.Y - y;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        private static ShotResult.Types.PositionInfo Position(int frame, ArenaInfo.Types.Monster monster, float x, float y, Vector2 direction, float speed)
        {
            return new ShotResult.Types.PositionInfo
            {
                FrameCount = frame,
                OwnerSerial = monster.MonsterUid,
                Position = new Vector2 { X = x, Y = y },
                Direction = direction,
                Speed = speed,
            };
        }

        private static ShotResult.Types.MonsterSyncInfo Sync(ArenaInfo.Types.Monster monster)
        {
            return new ShotResult.Types.MonsterSyncInfo
            {
                Serial = monster.MonsterUid,
                Level = monster.Level,
                Hp = monster.Hp,
                Shield = monster.Shield,
                Position = monster.Position,
                Direction = monster.Direction,
            };
        }

        /// <summary>
        /// The skill, when it can be cast, acts on the picked enemy, or else on its owner (the pick
        /// on the owner's side). A skill id of 0 answers a skill that cannot be cast.
        /// </summary>
        public ActiveInstanceSkillResult Cast(ActiveInstanceSkill request)
        {
            var owner = Actors().First(m => m.MonsterUid == request.OwnerSerial);
            var skill = Spend(owner.Team, request.SkillId);
            if (skill == null)
            {
                return new ActiveInstanceSkillResult();
            }

            var target = request.EnemySerial != 0 ? Actors().First(m => m.MonsterUid == request.EnemySerial) : owner;
            var result = new ActiveInstanceSkillResult
            {
                OwnerSerial = owner.MonsterUid,
                SkillId = skill.Id,
                TargetSerial = target.MonsterUid,
                SkillSerial = ++_nextSkillSerial,
            };
            result.Results.AddRange(Results(skill, target));
            return result;
        }

        /// <summary>
        /// A skill the team holds, off its cool time and within the team's MP, costs its table's
        /// UsingCost and starts its CoolTimeTurn; null when it cannot be cast.
        /// </summary>
        private ArenaInfo.Types.Skill Spend(TeamType team, int skillId)
        {
            var skill = Team(team).Skills.FirstOrDefault(s => s.Id == skillId);
            var sync = SyncOf(team);
            var coolTime = sync.CoolTimes.FirstOrDefault(pair => pair.Id == skillId);
            var info = skill == null ? null : StaticInfoManager.Instance.SkillInfos[skill.Id];
            if (info == null || info.UsingCost > sync.Mana || (coolTime != null && coolTime.CoolTime > 0))
            {
                return null;
            }

            sync.Mana -= info.UsingCost;
            if (coolTime == null)
            {
                coolTime = new PlayerSyncInfo.Types.CoolTimePair { Id = info.Id };
                sync.CoolTimes.Add(coolTime);
            }
            coolTime.CoolTime = info.CoolTimeTurn;
            return skill;
        }

        /// <summary>
        /// A buff skill (StatusDelta) gives its buff to the target at once; a shield skill
        /// (PickShield) sets the target's shield to its skill table value; a skill with nothing to
        /// hit (NextTurn) has no result; any other hits the target for its skill table value. No
        /// target, no result.
        /// </summary>
        private List<SkillResultInfo> Results(ArenaInfo.Types.Skill skill, ArenaInfo.Types.Monster target)
        {
            var info = StaticInfoManager.Instance.SkillInfos[skill.Id];
            var results = new List<SkillResultInfo>();
            if (target == null)
            {
                return results;
            }
            var key = new SkillKeyType(info.Id, skill.Level, info.TableTypes?.FirstOrDefault() ?? SkillParamType.Damage);
            var row = StaticInfoManager.Instance.SkillTable.IsExist(key) ? StaticInfoManager.Instance.SkillTable.Get(key) : null;
            float value = row == null ? 0f : IsSummoner(target) ? row.SummonerValue : row.MonsterValue;
            if (info is StatusDelta)
            {
                results.Add(Result(target, SkillResultParameterType.Buff, ((StatusDelta)info).BuffId));
                results.Add(Result(target, SkillResultParameterType.EndFrame, "0"));
            }
            else if (info is PickShield)
            {
                target.Shield = (int)value;
                results.Add(Result(target, SkillResultParameterType.Shield, target.Shield.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            }
            else if (!(info is NextTurn))
            {
                results.Add(Result(target, SkillResultParameterType.Attack, "0"));
                results.Add(Result(target, SkillResultParameterType.Damage, value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                Damage(target, value);
            }
            return results;
        }

        /// <summary>
        /// A skill cast with the shot has no picked target: it acts on the shooter where it may
        /// pick it (or picks nothing), otherwise on the first living actor it may pick, in the
        /// client's order (its summoner, the enemy's monsters, the enemy's summoner).
        /// </summary>
        private ArenaInfo.Types.Monster ShotSkillTarget(ArenaInfo.Types.Monster shooter, int skillId)
        {
            var type = StaticInfoManager.Instance.SkillInfos[skillId].InstantSkillType;
            if ((type & (InstantSkillType.None | InstantSkillType.MyTeam_Monster)) != 0)
            {
                return shooter;
            }
            var pickable = new List<ArenaInfo.Types.Monster>();
            if ((type & InstantSkillType.MyTeam_Summoner) != 0)
                pickable.Add(Team(shooter.Team).Summoner);
            if ((type & InstantSkillType.Enemy_Monster) != 0)
                pickable.AddRange(Team(Enemy(shooter.Team)).Monsters);
            if ((type & InstantSkillType.Enemy_Summoner) != 0)
                pickable.Add(Team(Enemy(shooter.Team)).Summoner);
            return pickable.FirstOrDefault(m => m != null && m.Hp > 0f);
        }

        private static SkillResultInfo Result(ArenaInfo.Types.Monster target, SkillResultParameterType key, string value)
        {
            return new SkillResultInfo
            {
                FrameCount = 0,
                TargetSerial = target.MonsterUid,
                Param = new SkillResultInfo.Types.Parameter { Key = (int)key, Value = value },
                Position = target.Position,
            };
        }

        /// <summary>
        /// A mission's step begins again: its summons, where it has them, take the place of every
        /// actor; its StartMp, where set, is each team's MP; its cool times clear unless it keeps
        /// them. The team under way shoots with its first monster.
        /// </summary>
        public ResetSingleArenaResult Reset(ResetSingleArena reset)
        {
            var step = Mission.StepInfos[reset.StepIndex];
            var result = new ResetSingleArenaResult { StepIndex = reset.StepIndex };
            if (step.SummonInfos.Count > 0)
            {
                int serial = Actors().Max(m => m.MonsterUid);
                result.RemovedSerials.AddRange(Actors().Select(m => m.MonsterUid));
                foreach (var context in new[] { Arena.TeamBlack, Arena.TeamWhite })
                {
                    context.Summoner = null;
                    context.Monsters.Clear();
                }
                Summon(step.SummonInfos, serial);
                result.AddedMonsters.AddRange(Actors());
            }
            if (step.StartMp >= 0)
            {
                _black.Mana = _white.Mana = step.StartMp;
            }
            if (step.SkillCoolTimeReset)
            {
                _black.CoolTimes.Clear();
                _white.CoolTimes.Clear();
            }
            foreach (var monster in Actors())
            {
                result.SyncInfos.Add(new ResetSingleArenaResult.Types.SyncInfo { BaseSyncInfo = Sync(monster), FaintTurn = Team(monster.Team).FaintTurn, Mana = SyncOf(monster.Team).Mana });
            }
            result.ShotRemainTurn = ShotRemainTurn();

            var team = Turn == null ? FirstTeam : Turn.CurrentTurnTeam;
            result.ShotActorSerial = Team(team).Monsters[0].MonsterUid;
            _nextShooter[team] = 1 % Team(team).Monsters.Count;
            if (Turn != null)
            {
                Turn.CurrentTurnSerial = result.ShotActorSerial;
            }
            return result;
        }
    }
}
