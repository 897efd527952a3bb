// Stands in for the game server's arena session: one player's connection to a room. Sessions take
// their messages one at a time, so rooms and their files change under one lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using Dratavex.Network.Protocol;
using Google.Protobuf;
using Net;

namespace GameServer
{
    public class ArenaSession
    {
        private static readonly object _lock = new object();

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private long _pid;
        private Room _room;
        private int _finishedTurn;
        private bool _recovering;
        private bool _ready;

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
                        lock (_lock)
                        {
                            Handle(message);
                            _room?.Save();
                        }
                    }
                }
                catch (IOException)
                {
                }
                lock (_lock)
                {
                    _room?.Sessions.Remove(this);
                    if (_room != null && Room.Of(_pid) == _room && _room.Sessions.All(session => session._pid != _pid))
                        _room.Broadcast(new ArenaResult { ConnectionLost = true });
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
                    Enter(Room.Open(message, _pid, 0));
                    break;
                case ReservedMatch match:
                    Enter(Room.Of(match) ?? Room.Open(match, match.OidAccount1, match.OidAccount2));
                    break;
                case ReconnectInfo reconnect:
                    _pid = reconnect.Pid;
                    _room = Room.Of(_pid);
                    _room?.Sessions.RemoveAll(session => session._pid == _pid);
                    _room?.Sessions.Add(this);
                    Send(new ReconnectResult { Result = _room == null ? ReconnectResultType.NeedAuth : ReconnectResultType.Success });
                    break;
                case RequestArenaInfo _:
                    _recovering = true;
                    Send(new StartRecovery { UtcServerTime = DateTime.UtcNow.ToBinary() });
                    Send(new TeamInfo { Team = _room.TeamOf(_pid) });
                    Send(_room.Arena);
                    break;
                case ArenaReady _ when _room != null:
                    _ready = true;
                    if (_room.Turn != null && _recovering)
                        Send(_room.Turn);
                    else if (_room.Turn == null && _room.Players.All(pid => _room.Sessions.Any(session => session._pid == pid && session._ready)))
                        _room.Broadcast(_room.BeginTurn(_room.FirstTeam));
                    if (_recovering)
                    {
                        _recovering = false;
                        Send(new WaitForRecovery());
                        Send(_room.SyncOf(_room.TeamOf(_pid)));
                    }
                    break;
                case ShotInfo shot:
                    _room.Broadcast(_room.Shoot(shot));
                    break;
                case FinishTurn finish when finish.TurnCount == _room.Arena.TurnCount + 1:
                    _finishedTurn = finish.TurnCount;
                    if (_room.Sessions.All(session => session._finishedTurn == finish.TurnCount))
                    {
                        _room.Arena.TurnCount = finish.TurnCount;
                        if (!EndIfDefeated())
                            _room.Broadcast(_room.BeginTurn(Room.Enemy(_room.Turn.CurrentTurnTeam)));
                    }
                    break;
                case ActiveInstanceSkill skill:
                    _room.Broadcast(_room.Cast(skill));
                    EndIfDefeated();
                    break;
                case ChangeShotActor change:
                    _room.Turn.CurrentTurnSerial = change.MonsterSerial;
                    _room.Broadcast(change);
                    break;
                case SpeechInfo speech:
                    _room.Broadcast(speech);
                    break;
                case ResetSingleArena reset:
                    _room.Broadcast(_room.Reset(reset));
                    break;
                case Surrender _:
                    End(Room.Enemy(_room.TeamOf(_pid)));
                    break;
                case EndSingleArena end:
                    End(end.IsCleared ? _room.TeamOf(_pid) : Room.Enemy(_room.TeamOf(_pid)));
                    break;
            }
        }

        /// <summary>
        /// The player learns its team and gets the room as it stands.
        /// </summary>
        private void Enter(Room room)
        {
            _room = room;
            room.Sessions.Add(this);
            Send(new TeamInfo { Team = room.TeamOf(_pid) });
            Send(room.Arena);
        }

        /// <summary>
        /// The room is over: its players get their results and it is no longer kept.
        /// </summary>
        private void End(TeamType won)
        {
            var results = Lobby.Results(_room, won);
            foreach (var session in _room.Sessions)
            {
                var result = results.GetValueOrDefault(session._pid) ?? new ArenaResult();
                result.Won = won;
                session.Send(result);
            }
            _room.Close();
        }

        /// <summary>
        /// A match whose summoner has fallen ends once the shot that felled it has played out (at
        /// its FinishTurn) or at once after a skill: the other team wins.
        /// </summary>
        private bool EndIfDefeated()
        {
            var defeated = _room.Defeated;
            if (defeated != null)
            {
                End(Room.Enemy(defeated.Value));
            }
            return defeated != null;
        }

        public void Send(IMessage message)
        {
            MessageFrame.Write(_stream, message);
        }
    }
}
