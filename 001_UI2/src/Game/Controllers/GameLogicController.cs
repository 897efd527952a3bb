using Dratavex.Network.Protocol;
using Common;
using Common.StaticInfo;
using Common.Types;
using TeamType = Common.Types.TeamType;
using Controllers;
using DynamicInfo;
using Events;
using Logger;
using Net;
using Net.Dispatcher;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Game.Controllers
{
    /// <summary>
    /// Handles turn-flow server messages. The CanDispatch checks hold most messages back while a
    /// shot or a turn change is still being processed.
    /// </summary>
    public class GameLogicController
    {
        private readonly ArenaEntity _arenaEntity;

        private INetSender _sender;
        private YieldInstruction _nextTurnCoroutine;

        public GameLogicController(INetSender sender, ArenaEntity arenaEntity)
        {
            _sender = sender;
            _arenaEntity = arenaEntity;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(SyncArrow message)
        {
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(ChangeShotActor message)
        {
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [CheckDispatchMethod]
        public bool CanDispatch(BeginNextTurn message)
        {
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        /// <summary>
        /// Shot results are gated by the arena's own check rather than the processing flags.
        /// </summary>
        [CheckDispatchMethod]
        public bool CanDispatch(ShotResult message)
        {
            return _arenaEntity.CanDoShotResult(message);
        }

        [CheckDispatchMethod]
        public bool CanDispatch(ActiveInstanceSkillResult message)
        {
            return !_arenaEntity.IsTurnProcessing && !_arenaEntity.IsChangeTurnProcessing;
        }

        [BindMessage]
        public void OnSyncArrow(SyncArrow syncArrow)
        {
            // CurrentTurnActor is checked again after ChangeShotActor, because switching to the
            // server's serial can leave it null.
            if (_arenaEntity.CurrentTurnActor == null)
                return;
            // If the serials differ, the server's serial wins: the error is logged and the client
            // switches to that actor.
            if (_arenaEntity.CurrentTurnActor.Serial != syncArrow.MonsterSerial)
            {
                Debug.LogError(string.Format("SyncArrow invalid monster serial : {0}, CurrentActor Serial : {1}",
                    syncArrow.MonsterSerial, _arenaEntity.CurrentTurnActor.Serial));
                _arenaEntity.ChangeShotActor(syncArrow.MonsterSerial);
            }
            if (_arenaEntity.CurrentTurnActor == null)
                return;

            _arenaEntity.CurrentTurnActor.SyncOthersArrow((SyncArrowState)syncArrow.State,
                new Vector3(syncArrow.WorldPosition.X, 0.0f, syncArrow.WorldPosition.Y));
        }

        [BindMessage]
        public void OnChangeShotActorResult(ChangeShotActor changeShotActor)
        {
            _arenaEntity.ChangeShotActor(changeShotActor.MonsterSerial);
        }

        [BindMessage]
        public void OnBeginNextTurn(BeginNextTurn nextTurn)
        {
            // Set before anything else so the gated messages wait. It is cleared only in
            // WaitForChangeTurn, after the whole turn-change sequence finishes.
            _arenaEntity.IsChangeTurnProcessing = true;
            var turn = nextTurn.CurrentTurnTeam;
            ArenaLogger.OnTurnChanged(turn);
            //로그
            Debug.Log($"CurrentTurn : {turn}, BlackTeam Mp : {nextTurn.BlackTeamMp}, WhiteTeam Mp : {nextTurn.WhiteTeamMp}");

            // MP is applied only to the team whose turn it is, and only if that team is ours.
            if (MyInfo.Instance.IsOurTeam(turn))
            {
                var mp = turn == TeamType.Black ? nextTurn.BlackTeamMp : nextTurn.WhiteTeamMp;
                _arenaEntity.ChangeMp(mp, ChangeMpReason.NextTurnChange);
            }

            // Sums only the Vacuum deltas of the team taking the turn. For example, Black deltas
            // of -2 and -3 with reason Vacuum on Black's turn give -5.
            int totalVacuumDelta = 0;
            for (var i = 0; i < nextTurn.BlackTeamMpDelta.Count; ++i)
            {
                Debug.Log($"Delta : {nextTurn.BlackTeamMpDelta[i].Delta} Reason : {(ChangeMpReason)nextTurn.BlackTeamMpDelta[i].Reason}");
                if (MyInfo.Instance.IsOurTeam(TeamType.Black))
                {
                    OnChangeMpParam param = new OnChangeMpParam();
                    param.Mp = nextTurn.BlackTeamMp;
                    param.MaxMp = StaticInfoManager.Instance.MpInfo.MaxPoint;
                    param.Delta = nextTurn.BlackTeamMpDelta[i].Delta;
                    param.Reason = (ChangeMpReason)nextTurn.BlackTeamMpDelta[i].Reason;
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeMp, param);
                }

                if (turn == TeamType.Black && nextTurn.BlackTeamMpDelta[i].Reason == (int)ChangeMpReason.Vacuum)
                {
                    totalVacuumDelta += nextTurn.BlackTeamMpDelta[i].Delta;
                }
            }

            string log = string.Empty;
            for (var i = 0; i < nextTurn.WhiteTeamMpDelta.Count; ++i)
            {
                log += $"Delta : {nextTurn.WhiteTeamMpDelta[i].Delta} Reason : {(ChangeMpReason)nextTurn.WhiteTeamMpDelta[i].Reason}|";
                if (MyInfo.Instance.IsOurTeam(TeamType.White))
                {
                    OnChangeMpParam param = new OnChangeMpParam();
                    param.Mp = nextTurn.WhiteTeamMp;
                    param.MaxMp = StaticInfoManager.Instance.MpInfo.MaxPoint;
                    param.Delta = nextTurn.WhiteTeamMpDelta[i].Delta;
                    param.Reason = (ChangeMpReason)nextTurn.WhiteTeamMpDelta[i].Reason;
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeMp, param);
                }

                if (turn == TeamType.White && nextTurn.WhiteTeamMpDelta[i].Reason == (int)ChangeMpReason.Vacuum)
                {
                    totalVacuumDelta += nextTurn.WhiteTeamMpDelta[i].Delta;
                }
            }
            if (!string.IsNullOrEmpty(log))
                Debug.Log(log);

            bool isMissionStage = MyInfo.Instance.IsSingleMission;
            if (!isMissionStage)
            {
                var teamDamageReduceRatesByTurn = StaticInfoManager.Instance.DamageInfo.TeamDamageReduceRatesByTurn;
                // TurnCount indexes the per-turn reduction table. One step past its end sends a
                // rate of 0 once, and later turns send nothing.
                if (_arenaEntity.TurnCount < teamDamageReduceRatesByTurn.Count)
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeTeamDamageRate,
                        new OnChangeTeamDamageRate(teamDamageReduceRatesByTurn[_arenaEntity.TurnCount])
                        );
                }
                else if (_arenaEntity.TurnCount == teamDamageReduceRatesByTurn.Count)
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeTeamDamageRate,
                        new OnChangeTeamDamageRate(0.0f)
                        );
                }
            }
            var needReviveSerials = new List<int>();
            for (var i = 0; i < nextTurn.ReviveRemainTurn.BlackTeam.Count; ++i)
            {
                var tuple = nextTurn.ReviveRemainTurn.BlackTeam[i];
                needReviveSerials.Add(tuple.Serial);
                EventSystem.Instance.SendMessage(EventAttributeType.OnReviveRemainTurn,
                    new OnReviveRemainTurnParam(tuple.Serial, tuple.Turn));
            }

            for (var i = 0; i < nextTurn.ReviveRemainTurn.WhiteTeam.Count; ++i)
            {
                var tuple = nextTurn.ReviveRemainTurn.WhiteTeam[i];
                needReviveSerials.Add(tuple.Serial);
                EventSystem.Instance.SendMessage(EventAttributeType.OnReviveRemainTurn,
                    new OnReviveRemainTurnParam(tuple.Serial, tuple.Turn));
            }

            var blackTeamShotRemainTurns = new Dictionary<int, int>();
            for (var i = 0; i < nextTurn.ShotRemainTurn.BlackTeam.Count; ++i)
            {
                var tuple = nextTurn.ShotRemainTurn.BlackTeam[i];
                // Dictionary.Add throws if a serial appears twice.
                blackTeamShotRemainTurns.Add(tuple.Serial, tuple.Turn);
            }

            var whiteTeamShotRemainTurns = new Dictionary<int, int>();
            for (var i = 0; i < nextTurn.ShotRemainTurn.WhiteTeam.Count; ++i)
            {
                var tuple = nextTurn.ShotRemainTurn.WhiteTeam[i];
                whiteTeamShotRemainTurns.Add(tuple.Serial, tuple.Turn);
            }

            // The server start time is shifted by the measured server-UTC offset, so it lines up
            // with local time.
            var startTime = DateTime.FromBinary(nextTurn.UtcStartTime) + TimeSpan.FromSeconds(FrameController.Instance.ServerUtcDiffSeconds);
            _arenaEntity.ApplyChangeTurn(turn, startTime);
            var coroutineList = new List<IEnumerator>()
            {
                _arenaEntity.ReviveAndPickCapsuledMonsters(turn, needReviveSerials),
                _arenaEntity.NextTurn(turn, nextTurn.CurrentTurnSerial,
                    nextTurn.NextTurnChangeMpAmount, blackTeamShotRemainTurns, whiteTeamShotRemainTurns, nextTurn.TurnSkipped,
                    totalVacuumDelta),
            };

            // A skipped turn plays the skip result and then reports FinishTurn, which sends it to
            // the server.
            if (nextTurn.TurnSkipped == true)
            {
                coroutineList.Add(_arenaEntity.SkipTurnProcess(nextTurn.SkipTurnResult));
                coroutineList.Add(OnFinishTurn());
            }

            CoroutineManager.StartCoroutine(WaitForChangeTurn(CoroutineSequence.Sequence(
                coroutineList)
                ));
        }

        /// <summary>
        /// Keeps the running sequence in _nextTurnCoroutine so OnAddBuffs can wait on it, then
        /// releases the dispatch gate.
        /// </summary>
        private IEnumerator WaitForChangeTurn(IEnumerator list)
        {
            _nextTurnCoroutine = CoroutineManager.StartCoroutine(CoroutineSequence.Sequence(list));

            yield return _nextTurnCoroutine;

            _arenaEntity.IsChangeTurnProcessing = false;
        }

        [BindMessage]
        public void OnAddBuffs(AddBuffInfo info)
        {
            // Buffs wait on the most recent turn-change coroutine, which may be null if no turn
            // has started yet.
            CoroutineManager.StartCoroutine(_arenaEntity.AddBuffs(new List<BuffInfo>(info.ActiveBuffInfos), _nextTurnCoroutine));
        }

        private IEnumerator OnFinishTurn()
        {
            // Reports the current TurnCount so the server can match this to the turn being
            // finished.
            _sender.Send(new FinishTurn() { Pid = MyInfo.Instance.Pid, TurnCount = _arenaEntity.TurnCount }, true);
            Debug.Log($"Send FinishTurn : {MyInfo.Instance.Pid}");
            EventSystem.Instance.SendMessage(EventAttributeType.OnFinishTurn, new EventParamType());
            yield return null;
        }

        [BindMessage]
        public void OnShot(ShotResult info)
        {
            Debug.Log($"OnShotStart : {info.Pid}, size : {info.CalculateSize()}");
            // Gates turn messages until the shot finishes. This method does not clear the flag
            // itself.
            _arenaEntity.IsTurnProcessing = true;
            CoroutineManager.StartCoroutine(CoroutineSequence.Sequence(
                 _arenaEntity.ShotCoroutine(info),
                 OnFinishTurn()
                 ));

            EventSystem.Instance.SendMessage(EventAttributeType.OnShot, new OnShotParam(info.MonsterSerial, info.TeamBlackRageMode, info.TeamWhiteRageMode));
        }

        [BindMessage]
        public void OnChangeHp(ChangeHp changeHp)
        {
            if (changeHp.Reason == (int)ChangeHpReason.NoHealthDamage)
            {
                // Only NoHealthDamage is handled, and it uses the first entry only, so DeltaHps
                // must not be empty.
                _arenaEntity.TimeOver(changeHp.DeltaHps[0].DeltaHp);
            }
        }

        [BindMessage]
        public void OnActiveInstantSkillResult(ActiveInstanceSkillResult result)
        {
            // A skill id of 0 means the request failed.
            if (result.SkillId == 0)
            {
                Debug.Log("Failed ActiveInstantSkill.");
                return;
            }
            _arenaEntity.ActiveSkill(result.OwnerSerial, result.SkillId, result.SkillSerial, result.Results);
        }
    }
}
