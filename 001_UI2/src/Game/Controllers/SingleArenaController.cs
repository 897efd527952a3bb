/*
 * Runs the client side of a single-player mission arena. When the arena initializes, it registers
 * itself as mission and AI handler and adds the AI named by the selected mission's static data. It
 * turns touch and mission callbacks into protocol messages: shots, arrow syncs, actor changes,
 * resets, mission end and instant skills. A server ResetSingleArenaResult rebuilds the arena in a
 * fixed order. Skills used without a target are queued and attached to the next shot.
 */
using Dratavex.Network.Protocol;
using Effect;
using Events;
using Game;
using Google.Protobuf.Collections;
using Net;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Game.Controllers
{
    public class SingleArenaController : Mission.IMissionHandler, AI.IAIHandler, Input.ITouchHandler
    {
        private readonly ArenaEntity _arenaEntity;

        private INetSender _sender;

        List<int> _reservedSkillIds = new List<int>();

        public SingleArenaController(INetSender sender, ArenaEntity arenaEntity)
        {
            _sender = sender;
            _arenaEntity = arenaEntity;
            // Handler registration waits for this event; the constructor only subscribes.
            _arenaEntity.OnArenaInit += OnArenaInit;
        }

        private void OnArenaInit()
        {
            _arenaEntity.AddMissionHandler(this);
            _arenaEntity.AddAIHandler(this);

            int missionId = DynamicInfo.MyInfo.Instance.SelectedMissionId;
            // Mission id 0 skips the static-data lookup. The entry is cast to ArenaMissionInfo,
            // and a null or empty AIId adds no AI.
            string aiId = missionId != 0 ? ((Common.StaticData.Mission.ArenaMissionInfo)Common.StaticInfo.StaticInfoManager.Instance.MissionInfos[missionId]).AIId : null;
            if (!string.IsNullOrEmpty(aiId))
                _arenaEntity.AddAI(aiId);
        }

        [BindMessage]
        public void OnResetSingleArenaResult(ResetSingleArenaResult result)
        {
            // Steps run in this order: removals, then additions, then syncs of alive units, then
            // shot state, then OnResetMission with the step index.
            for (int i = 0; i < result.RemovedSerials.Count; ++i)
            {
                _arenaEntity.RemoveAlive(result.RemovedSerials[i]);
            }

            List<ArenaInfo.Types.Monster> addedMonsters = new List<ArenaInfo.Types.Monster>(result.AddedMonsters);
            Dictionary<Common.Types.TeamType, List<ArenaInfo.Types.Monster>> monsters = new Dictionary<Common.Types.TeamType, List<ArenaInfo.Types.Monster>>();
            // Added monsters are split by their protocol team into Common TeamType keys. Monsters
            // whose team is neither Black nor White are not added.
            monsters.Add(Common.Types.TeamType.Black, new List<ArenaInfo.Types.Monster>(addedMonsters.FindAll(mon => mon.Team == Dratavex.Network.Protocol.TeamType.Black)));

            monsters.Add(Common.Types.TeamType.White, new List<ArenaInfo.Types.Monster>(addedMonsters.FindAll(mon => mon.Team == Dratavex.Network.Protocol.TeamType.White)));

            foreach (var team in monsters)
            {
                // A team with exactly four added monsters counts as a boss group and gets indices
                // 1 to 4; any other count passes 0. For example, four White monsters get 1, 2, 3
                // and 4, while three get 0 each.
                bool isBoss = team.Value.Count == 4;

                for (int i = 0; i < team.Value.Count; ++i)
                {
                    ArenaInfo.Types.Monster mon = team.Value[i];
                    _arenaEntity.AddMonster(mon, isBoss ? i + 1 : 0);
                }
            }

            for (int i = 0; i < result.SyncInfos.Count; ++i)
            {
                _arenaEntity.SyncAlive(result.SyncInfos[i]);
            }

            // When ShotRemainTurn is absent, shotable state is left as it was. Dictionary.Add
            // throws if a serial repeats within one team.
            if(result.ShotRemainTurn != null)
            {
                Dictionary<int, int> blackTeam = new Dictionary<int, int>();
                for(int i=0;i<result.ShotRemainTurn.BlackTeam.Count;++i)
                {
                    SerialTurnPair pair = result.ShotRemainTurn.BlackTeam[i];
                    blackTeam.Add(pair.Serial, pair.Turn);
                }

                Dictionary<int, int> whiteTeam = new Dictionary<int, int>();
                for(int i=0;i<result.ShotRemainTurn.WhiteTeam.Count;++i)
                {
                    SerialTurnPair pair = result.ShotRemainTurn.WhiteTeam[i];
                    whiteTeam.Add(pair.Serial, pair.Turn);
                }
                // Both maps are passed together, with Black as the team argument.
                _arenaEntity.SetShotableMonsters(Common.Types.TeamType.Black, blackTeam, whiteTeam);
            }
            // The shot actor is changed whether or not ShotRemainTurn was present.
            _arenaEntity.ChangeShotActor(result.ShotActorSerial);

            _arenaEntity.OnResetMission(result.StepIndex);
        }

        public void OnRequestReset(int stepIndex)
        {
            _sender.Send(new ResetSingleArena() { Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid, StepIndex = stepIndex }, true);
        }

        public void OnRequestEndMission(bool isCleared)
        {
            _sender.Send(new EndSingleArena() { Pid = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid, IsCleared = isCleared }, true);
        }

        public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            // Unity x and z are mapped to protocol X and Y, so only the ground plane is sent.
            ShotInfo shotInfo = new ShotInfo()
            {
                Direction = new Dratavex.Network.Protocol.Vector2() { X = dir.x, Y = dir.z },
                Power = speedRate,
                MonsterSerial = _arenaEntity.CurrentTurnActor.Serial,
                Pid = DynamicInfo.MyInfo.Instance.Pid,
                ArrivedPosition = new Dratavex.Network.Protocol.Vector2() { X = position.x, Y = position.z },
                ShotDuration = _arenaEntity.TurnElapsedTime,
            };

            shotInfo.SkillIds.AddRange(_reservedSkillIds);
            // Queued skills are cleared after being copied, so each one goes out with exactly one
            // shot.
            _reservedSkillIds.Clear();

            _sender.Send(shotInfo, true);

            return true;
        }

        public bool OnShotInputChanged(int monsterSerial, Common.Types.SyncArrowState state, Vector3 worldPosition)
        {
            SyncArrow syncArrow = new SyncArrow()
            {
                MonsterSerial = monsterSerial,
                Pid = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid,
                State = (int)state,
                WorldPosition = new Dratavex.Network.Protocol.Vector2() { X = worldPosition.x, Y = worldPosition.z }
            };
            _sender.Send(syncArrow, true);
            return true;
        }

        public bool OnChangeShotActor(int monsterSerial)
        {
            // The local entity is updated before the server is told.
            _arenaEntity.OnChangeShotActor(monsterSerial);
            _sender.Send(new ChangeShotActor()
            {
                Pid = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid,
                MonsterSerial = monsterSerial
            }, true);
            return true;
        }

        public bool OnSelectActor(int serial)
        {
            // Selecting an actor has no effect and returns false.
            return false;
        }

        public bool OnActiveToggledInstantSkill(int monsterSerial)
        {
            return true;
        }

        public void OnUseSkill(int skillId, int targetSerial)
        {
            // A target serial of 0 means no target: the skill waits for the next shot instead of
            // being sent now.
            if (targetSerial == 0)
            {
                _reservedSkillIds.Add(skillId);
                return;
            }

            ActiveInstanceSkill message = _arenaEntity.CreateActiveInstantSkillInfo(targetSerial);
            // If the entity returns null, nothing is sent.
            if (message != null)
            {
                _sender.Send(message, true);
            }
        }
    }
}
