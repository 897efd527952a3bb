using Dratavex.Network.Protocol;
using Cameras;
using Common;
using Common.StaticInfo;
using Common.Types;
using TeamType = Common.Types.TeamType;
using DynamicInfo;
using Effect;
using Events;
using Input;
using Logger;
using Net;
using Net.Dispatcher;
using System;
using System.Collections;
using UI2.Common;
using UnityEngine;
using Utility;

namespace Game.Controllers
{
    /// <summary>
    /// Handles arena-level server messages (match start, waiting failure, results, speech,
    /// surrender) and turns local touch input into requests to the server.
    /// </summary>
    public class ArenaController : ITouchHandler
    {
        private readonly INetSender _netSender;
        private readonly ArenaEntity _arenaEntity;

        public ArenaController(INetSender netSender, ArenaEntity arenaEntity)
        {
            _netSender = netSender;
            _arenaEntity = arenaEntity;
        }

        /// <summary>
        /// Arena messages are never held back; this always returns true, so every ArenaInfo
        /// dispatches at once.
        /// </summary>
        [CheckDispatchMethod]
        public bool CanDispatch(ArenaInfo message)
        {
            return true;
        }

        [BindMessage]
        public void OnTeamInfo(TeamInfo teamInfo)
        {
            MyInfo.Instance.Team = teamInfo.Team;
        }

        [BindMessage]
        public void OnArenaInit(ArenaInfo info)
        {
            _arenaEntity.RoomId = info.RoomId;
            // RoomId is set before Init, so Init and later requests can already read the room id.
            _arenaEntity.Init(info);
            _arenaEntity.AddTouchHandler(this);

            CoroutineManager.StartCoroutine(ArenaInitRoutine(info));
        }

        [BindMessage]
        public void OnWaitingArena(WaitingArena waiting)
        {
            // Only error code 1 is handled; any other code leaves this message with no effect.
            if (waiting.ErrorCode == 1)
            {
                Debug.Log("Waiting Failed");
                var messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), () =>
                {
                    // Set before returning to the lobby, so the lobby does not try to reconnect to
                    // the match that was not found.
                    MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
                    var param = new OnWaitingArenaParam(waiting.Pid, waiting.ErrorCode);
                    EventSystem.Instance.SendMessage(EventAttributeType.OnWaitingArena, param);
                    GameManager.Instance.LoadGameContext(GameContextType.Lobby);
                }, UIButton.ColorType.Blue);

                messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.DialogPopupWindow.MatchNotFound"));
                messageBox.FloatOnTop();
            }
        }

        [BindMessage]
        public void OnArenaResult(ArenaResult result)
        {
            // A lost connection only raises an event and returns early, so input stays enabled, no
            // stage-end sequence runs and the arena logger is not closed.
            if (result.ConnectionLost == true)
            {
                Debug.Log("Enemy lost connection.");
                EventSystem.Instance.SendMessage(EventAttributeType.OnLostConnection, new OnLostConnectionParam());

                return;
            }

            _arenaEntity.DisableInput();
            var wonTeam = result.Won;
            EventSystem.Instance.SendMessage(EventAttributeType.OnStageEnd,
                new OnStageEndParam() { WonTeam = wonTeam });
            var isWin = MyInfo.Instance.IsOurTeam(wonTeam);
            // The result UI is sent only after StageEnd finishes, and SendArenaResultToUI adds its
            // own configured delay on top of that.
            CoroutineManager.StartCoroutine(CoroutineSequence.Sequence(
                _arenaEntity.StageEnd(wonTeam),
                SendArenaResultToUI(result)));

            if (MyInfo.Instance.IsSingleMission)
            {
                // Progress only moves forward: replaying an older mission never lowers
                // LastClearedTutorialArena. For example, with 5 cleared, finishing mission 3 keeps
                // 5.
                if (MyInfo.Instance.LastClearedTutorialArena < MyInfo.Instance.SelectedMissionId)
                {
                    MyInfo.Instance.LastClearedTutorialArena = MyInfo.Instance.SelectedMissionId;

                    Debug.Log("ArenaMissionStep : " + MyInfo.Instance.LastClearedTutorialArena);
                }
            }

            // Runs at once, without waiting for the coroutine above, so the logged end comes
            // before the result UI appears.
            ArenaLogger.OnArenaEnd();
            ArenaLogger.Log();
        }

        /// <summary>
        /// Waits ArenaResultDelayTime seconds before building the result payload. IsWin is worked
        /// out again here from result.Won.
        /// </summary>
        private IEnumerator SendArenaResultToUI(ArenaResult result)
        {
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.UI.ArenaResultDelayTime);
            
            var wonTeam = result.Won;
            var param = new OnStageResultParam
            {
                IsWin = MyInfo.Instance.IsOurTeam(wonTeam),
                EloDelta = result.EloDelta,
                AchievedDamageRateCount = result.AchievedDamageRateCount,
                AchievedDamageRateElixir = result.AchievedDamageRateElixir,
                Elixir = result.RewardElixir,
                Gold = result.RewardGold,
                DiscCapsuleId = result.RewardDiscCapsuleId,
                DiscCapsuleCount = result.RewardDiscCapsuleCount,
                EmptyCubeCount = result.EmptyCubeCount,
            };

            EventSystem.Instance.SendMessage(EventAttributeType.OnStageResult, param);
        }

        [BindMessage]
        public void OnSnappingResult(SnappingResult result)
        {
            _arenaEntity.Snapping(result);
        }

        [BindMessage]
        public void OnSpeech(SpeechInfo speechInfo)
        {
            Debug.Log($"Team {speechInfo.Team} Speech : {speechInfo.Speech}");
            _arenaEntity.Speech(speechInfo);
        }

        [BindMessage]
        public void Onsurrender(Surrender surrender)
        {
            Debug.Log("Enemy surrendered!");
            EventSystem.Instance.SendMessage(EventAttributeType.OnEnemySurrender, new EventParamType());
        }

        /// <summary>
        /// Loading sequence: preload effects, finish the loading screen, show the match-up, wait
        /// until the arena is ready, then send ArenaReady.
        /// </summary>
        private IEnumerator ArenaInitRoutine(ArenaInfo info)
        {
            const bool working = true;

            // Sets a random partial progress between 0.85 and 0.95 while effects preload, then
            // sets it to 1 when preloading is done.
            AsyncSceneLoader.Instance.Progress = UnityEngine.Random.Range(0.85f, 0.95f);
            // When coroutines are updated manually, preloading is skipped and the match-up display
            // is flagged to Skip.
            if (CoroutineManager.ManuallyUpdate == false)
            {
                yield return CoroutineManager.StartCoroutine(EffectPreloader.PreloadRoutine(info));
            }
            AsyncSceneLoader.Instance.Progress = 1f;
            AsyncSceneLoader.Instance.DisableLoadingScene = true;

            CameraManager.Instance.Director.ZoomIn(() => { });

            // The payload is built with Black as "my" team and White as the enemy. Swap below
            // flips the two when the local player is on White.
            var matchResult = new OnArenaMatchResultParam
            {
                MyUserInfo = new OnArenaMatchResultParam.TeamInfo(TeamType.Black,
                    info.TeamBlack.NickName,
                    info.TeamBlack.Summoner?.Id ?? 0,
                    info.TeamBlack.ArenaPoint,
                    info.TeamBlack.Country),
                EnemyUserInfo = new OnArenaMatchResultParam.TeamInfo(TeamType.White,
                    info.TeamWhite.NickName,
                    info.TeamWhite.Summoner?.Id ?? 0,
                    info.TeamWhite.ArenaPoint,
                    info.TeamWhite.Country),
                Skip = CoroutineManager.ManuallyUpdate == working,
            };
            // ArenaPoint is always taken from the local player's own team, whichever side that is.
            if (!MyInfo.Instance.IsOurTeam(TeamType.Black))
            {
                matchResult.Swap();
                MyInfo.Instance.ArenaPoint = info.TeamWhite.ArenaPoint;
            }
            else
            {
                MyInfo.Instance.ArenaPoint = info.TeamBlack.ArenaPoint;
            }

            EventSystem.Instance.SendMessage(EventAttributeType.OnArenaMatchResult, matchResult);

            // OnMatchResult에서 Ready가 false가 되는 시점.
            yield return new Utility.WaitUntil(() => _arenaEntity.IsGameStartReady == false);

            // ArenaReady is sent only after IsGameStartReady becomes false, which happens in
            // OnMatchResult according to the comment above.
            _netSender.Send(new ArenaReady()
            {
                Pid = MyInfo.Instance.Pid,
                RoomId = _arenaEntity.RoomId,
            }, true);

            // Marks the arena start only after ArenaReady has been sent.
            ArenaLogger.OnArenaStart();
        }

        public void SetCountdownFinish()
        {
            _arenaEntity.CountDownFinish();
        }

        /// <summary>
        /// Moves the 3D aim onto the protocol's 2D plane: x stays x and z becomes Y. Reserved skill
        /// ids are sent with the shot.
        /// </summary>
        public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position)
        {
            var shotInfo = new ShotInfo()
            {
                Direction = new Dratavex.Network.Protocol.Vector2() { X = dir.x, Y = dir.z },
                Power = speedRate,
                MonsterSerial = _arenaEntity.CurrentTurnActor.Serial,
                Pid = MyInfo.Instance.Pid,
                ArrivedPosition = new Dratavex.Network.Protocol.Vector2() { X = position.x, Y = position.z },
                ShotDuration = _arenaEntity.TurnElapsedTime,
            };
            shotInfo.SkillIds.AddRange(_arenaEntity.GetReservedSkillId());
            _netSender.Send(shotInfo, true);
            return true;
        }

        /// <summary>
        /// The arrow's state enum is sent as an int and its world position as (x, z), so the other
        /// client can mirror the aim.
        /// </summary>
        public bool OnShotInputChanged(int monsterSerial, SyncArrowState state, Vector3 worldPosition)
        {
            var sync = new SyncArrow()
            {
                MonsterSerial = monsterSerial,
                Pid = MyInfo.Instance.Pid,
                State = (int)state,
                WorldPosition = new Dratavex.Network.Protocol.Vector2() { X = worldPosition.x, Y = worldPosition.z },
            };

            _netSender.Send(sync, true);
            return true;
        }

        public bool OnChangeShotActor(int monsterSerial)
        {
            var request = new ChangeShotActor()
            {
                Pid = MyInfo.Instance.Pid,
                MonsterSerial = monsterSerial
            };
            _netSender.Send(request, true);

            return true;
        }

        /// <summary>
        /// Selecting an actor is not handled here and always returns false.
        /// </summary>
        public bool OnSelectActor(int serial)
        {
            return false;
        }

        public bool OnActiveToggledInstantSkill(int monsterSerial)
        {
            _netSender.Send(_arenaEntity.CreateActiveInstantSkillInfo(monsterSerial), true);
            return true;
        }

        public void OnMonsterHeaderCreate(GameObject header, int serial)
        {
            _arenaEntity.SetMonsterHeader(header, serial);
        }

        public void OnSummonerDamageUICreate(GameObject summonerDamageUI, bool isMyTeam)
        {
            _arenaEntity.SetSummonerDamageUI(summonerDamageUI, isMyTeam);
        }

        /// <summary>
        /// The checks run in order and each returns silently: it must be our turn unless this is
        /// single play (missions always require our turn), shots must be allowed, and the mission
        /// reset must be done.
        /// </summary>
        public void OnPressActiveSkill(int skillId)
        {
            if (MyInfo.Instance.IsSinglePlay == false && MyInfo.Instance.IsOurTeam(_arenaEntity.CurrentTurnActor) == false)
                return;

            if (MyInfo.Instance.IsSingleMission && MyInfo.Instance.IsOurTeam(_arenaEntity.CurrentTurnActor) == false)
                return;

            if (_arenaEntity.ShotAllowable == false)
                return;

            if (_arenaEntity.MissionResetDone == false)
                return;

            // A null entry is logged and ignored. Whether a missing key throws depends on the
            // SkillInfos collection.
            var skillInfo = StaticInfoManager.Instance.SkillInfos[skillId];
            if (skillInfo == null)
            {
                Debug.LogWarningFormat("[OnPressActiveSkill] SkillInfo is null. Id : {0}", skillId);
                return;
            }

            var result = _arenaEntity.ToggleSkill(skillId);
            // The reserved id is updated only when the toggle actually switched, but the UI event
            // is sent for every outcome, together with the current reserved ids.
            if (result == ToggleSkillResult.Active || result == ToggleSkillResult.Inactive)
            {
                _arenaEntity.SetReservedActiveSkillId(skillId, result);
            }
            EventSystem.Instance.SendMessage(EventAttributeType.OnToggleSkillResult,
                new OnToggleSkillResultParam(skillId, result, _arenaEntity.GetReservedSkillId()));
        }

        public void SetShotTimer(GameObject timer)
        {
            _arenaEntity.SetShotTimer(timer);
        }

        public void OnEmotionButtonDown(int emotionIndex)
        {
            // emotionIndex must be less than States.Count. Negative values are not checked here.
            var emotionInfo = StaticInfoManager.Instance.EmotionInfos[MyInfo.Instance.Playerinfo.SummonerId];
            if (emotionInfo.States.Count <= emotionIndex)
            {
                Debug.LogError(string.Format("EmotionIndex {0} State not found, Actor Id : {1}", emotionIndex, MyInfo.Instance.Playerinfo.SummonerId));
                return;
            }

            _netSender.Send(new SpeechInfo()
            {
                Pid = MyInfo.Instance.Pid,
                Team = MyInfo.Instance.Team,
                Speech = emotionInfo.States[emotionIndex].Id,
            }, true);
        }

        public void OnRetryMission()
        {
            _arenaEntity.OnRetryMission();
        }

        public void OnSurrender()
        {
            // Input is disabled first so no shot can be sent after surrendering. Single missions
            // end as not cleared rather than sending Surrender.
            _arenaEntity.DisableInput();
            if (MyInfo.Instance.IsSingleMission)
            {
                _netSender.Send(new EndSingleArena { Pid = MyInfo.Instance.Pid, IsCleared = false }, true);
            }
            else
            {
                _netSender.Send(new Surrender() { Pid = MyInfo.Instance.Pid, }, true);
            }
        }
    }
}
