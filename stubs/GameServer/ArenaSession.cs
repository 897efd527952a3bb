// Stands in for the game server's arena session: one player (team Black) against a second team.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Net;

namespace GameServer
{
    public class ArenaSession
    {
        private const int SummonerId = 1;
        private static readonly int[] MonsterIds = { 1, 2, 3 };
        private const int ShotFrames = 60;
        private static int _nextRoomId;

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private long _pid;
        private ArenaInfo _arena;
        private TeamType _currentTeam;
        private readonly Dictionary<TeamType, int> _nextShooter = new Dictionary<TeamType, int>();

        public ArenaSession(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
        }

        public async Task Run()
        {
            using (_client)
            {
                try
                {
                    IMessage message;
                    while ((message = await MessageFrame.ReadAsync(_stream)) != null)
                    {
                        Handle(message);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private void Handle(IMessage message)
        {
            switch (message)
            {
                case WhoAmI whoAmI:
                    _pid = whoAmI.Pid;
                    Send(new AuthResponse { ErrorCode = 0, Pid = whoAmI.Pid, UtcServerTime = DateTime.UtcNow.ToBinary() });
                    break;
                case SingleMatch _:
                case StartSingleArena _:
                case ReservedMatch _:
                    _arena = CreateArena();
                    Send(new TeamInfo { Team = TeamType.Black });
                    Send(_arena);
                    break;
                case ArenaReady _:
                    _currentTeam = TeamType.Black;
                    Send(BeginTurn());
                    break;
                case ShotInfo shot:
                    Send(Shoot(shot));
                    break;
                case FinishTurn _:
                    _currentTeam = Enemy(_currentTeam);
                    Send(BeginTurn());
                    break;
                case Surrender _:
                    Send(new ArenaResult { Won = TeamType.White });
                    break;
                case EndSingleArena end:
                    Send(new ArenaResult { Won = end.IsCleared ? TeamType.Black : TeamType.White });
                    break;
            }
        }

        private void Send(IMessage message)
        {
            MessageFrame.Write(_stream, message);
        }

        private ArenaInfo CreateArena()
        {
            int serial = 1;
            return new ArenaInfo
            {
                RoomId = Interlocked.Increment(ref _nextRoomId),
                OwnerPid = (ulong)_pid,
                TeamBlack = CreateTeam(TeamType.Black, -1f, ref serial),
                TeamWhite = CreateTeam(TeamType.White, 1f, ref serial),
                Center = new Vector2(),
                Extens = new Vector2 { X = 6f, Y = 10f },
            };
        }

        /// <summary>
        /// Black stands on the near half (side -1) and faces White on the far half (side 1).
        /// </summary>
        private static ArenaInfo.Types.TeamContext CreateTeam(TeamType team, float side, ref int serial)
        {
            var context = new ArenaInfo.Types.TeamContext
            {
                Team = team,
                NickName = team.ToString(),
                PlayerLevel = 1,
                Summoner = CreateMonster(SummonerId, serial++, team, new Vector2 { X = 0f, Y = side * 8f }, side),
            };
            for (int i = 0; i < MonsterIds.Length; ++i)
            {
                var position = new Vector2 { X = (i - 1) * 2f, Y = side * 4f };
                context.Monsters.Add(CreateMonster(MonsterIds[i], serial++, team, position, side));
            }
            return context;
        }

        private static ArenaInfo.Types.Monster CreateMonster(int id, int serial, TeamType team, Vector2 position, float side)
        {
            return new ArenaInfo.Types.Monster
            {
                Id = id,
                Level = 1,
                MonsterUid = serial,
                Team = team,
                Position = position,
                Direction = new Vector2 { X = 0f, Y = -side },
                Hp = 100f,
            };
        }

        private ArenaInfo.Types.TeamContext Team(TeamType team)
        {
            return team == TeamType.Black ? _arena.TeamBlack : _arena.TeamWhite;
        }

        private static TeamType Enemy(TeamType team)
        {
            return team == TeamType.Black ? TeamType.White : TeamType.Black;
        }

        /// <summary>
        /// The team's monsters shoot in turn; every living monster is ready to shoot.
        /// </summary>
        private BeginNextTurn BeginTurn()
        {
            var monsters = Team(_currentTeam).Monsters;
            int next;
            _nextShooter.TryGetValue(_currentTeam, out next);
            _nextShooter[_currentTeam] = (next + 1) % monsters.Count;

            var turn = new BeginNextTurn
            {
                CurrentTurnTeam = _currentTeam,
                CurrentTurnSerial = monsters[next].MonsterUid,
                UtcStartTime = DateTime.UtcNow.ToBinary(),
                ReviveRemainTurn = new TeamSerialTurnPairs(),
                ShotRemainTurn = new TeamSerialTurnPairs(),
            };
            foreach (var monster in _arena.TeamBlack.Monsters.Where(m => m.Hp > 0f))
            {
                turn.ShotRemainTurn.BlackTeam.Add(new SerialTurnPair { Serial = monster.MonsterUid });
            }
            foreach (var monster in _arena.TeamWhite.Monsters.Where(m => m.Hp > 0f))
            {
                turn.ShotRemainTurn.WhiteTeam.Add(new SerialTurnPair { Serial = monster.MonsterUid });
            }
            return turn;
        }

        /// <summary>
        /// The shot monster slides from where it stands to the position the client reports it
        /// arrived at.
        /// </summary>
        private ShotResult Shoot(ShotInfo shot)
        {
            var monster = _arena.TeamBlack.Monsters.Concat(_arena.TeamWhite.Monsters).First(m => m.MonsterUid == shot.MonsterSerial);
            var result = new ShotResult { Pid = shot.Pid, MonsterSerial = shot.MonsterSerial };
            result.Positions.Add(new ShotResult.Types.PositionInfo
            {
                FrameCount = 0,
                OwnerSerial = monster.MonsterUid,
                Position = monster.Position,
                Direction = shot.Direction,
                Speed = shot.Power,
            });
            result.Positions.Add(new ShotResult.Types.PositionInfo
            {
                FrameCount = ShotFrames,
                OwnerSerial = monster.MonsterUid,
                Position = shot.ArrivedPosition,
                Direction = shot.Direction,
            });

            monster.Position = shot.ArrivedPosition;
            monster.Direction = shot.Direction;
            result.MonsterSyncInfos.Add(new ShotResult.Types.MonsterSyncInfo
            {
                Serial = monster.MonsterUid,
                Level = monster.Level,
                Hp = monster.Hp,
                Shield = monster.Shield,
                Position = monster.Position,
                Direction = monster.Direction,
            });
            return result;
        }
    }
}
