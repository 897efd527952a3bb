/*
 * Relays game events to the in-game HUD and keeps the shared InGameModel in step with them. Awake
 * registers the component with the EventSystem, which then calls each [Event]-tagged handler. Most
 * handlers forward their data to the InGameViewController on the same GameObject. A few also
 * update InGameModel fields that later handlers depend on, such as team colour, whose turn it is
 * and the combo count. Init must be given the ArenaController before the player actions that
 * forward to it can do anything. The back button is tied to OpenExitPopup from room init until
 * stage end, surrender or destroy, and IsStageEnd stops reconnection once a stage is over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData.Mission;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using Game.Controllers;
using UI2.Common;
using UI2.InGame.View;
using UI2.Lobby;
using UI2.Mission;
using UnityEngine;
using Utility;
using Common.StaticInfo;
using EventSystem = Events.EventSystem;

namespace UI2.InGame
{
    public class InGameManager : MonoBehaviour
    {
	    /// <summary>
	    /// Fetched in Awake from the same GameObject; nearly every handler calls into it, so that
	    /// component must be present.
	    /// </summary>
	    private InGameViewController _view;

	    /// <summary>
	    /// Assigned only by Init and may stay null; the forwarding methods check it and do nothing
	    /// when it is null.
	    /// </summary>
	    private ArenaController _arenaController;

	    /// <summary>
	    /// Starts false and is set once by the first OnSetShotable event; until then OpenExitPopup
	    /// returns without doing anything.
	    /// </summary>
	    public bool IsEableExitButton;

	    private bool isUseBack = true;
	    
	    /// <summary>
	    /// Set by a failed OnWaitingArena or by OnStageEnd, and never cleared within this
	    /// component.
	    /// </summary>
	    public bool IsStageEnd { get; private set; }

	    /// <summary>
	    /// OnLostConnection checks this and returns early, so a dropped connection after the stage
	    /// has ended does not load another context.
	    /// </summary>
	    public bool NoAttemptReconnection => IsStageEnd;

	    private void Awake()
	    {
		    _view = GetComponent<InGameViewController>();
		    // Registering lets the EventSystem route the [Event]-tagged methods below; OnDestroy
		    // unregisters so no events reach a destroyed component.
		    EventSystem.Instance.Register(this);
	    }
	    
	    public void OnDestroy()
	    {
		    GameManager.Instance.BackButtonController.OnRemoveBack(OpenExitPopup);
		    EventSystem.Instance.Unregister(this);
	    }

		/// <summary>
		/// Creates the shot timer, hands its Timer component to the view and its GameObject to the
		/// arena controller, then leaves it inactive.
		/// </summary>
		public void Init(ArenaController arenaController)
	    {
		    _arenaController = arenaController;

		    GameObject timerObj;
		    // Single missions load the DummyTimer prefab; all other modes load the regular Timer
		    // prefab.
		    if (MyInfo.Instance.IsSingleMission)
		    {
			    timerObj = Instantiate(BundleManager.Load<GameObject>("ui2/in_game:DummyTimer"));
		    }
		    else
		    {
			    timerObj = Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Timer"));
		    }

		    _view.OnSetShotTimer(timerObj.GetComponent<Timer>());
			// The view always receives the timer; the arena controller only gets it when one was
			// passed in.
			if (_arenaController != null)
		    {
				_arenaController.SetShotTimer(timerObj);
			}

		    timerObj.SetActive(false);
		}
	  
	    public void RestartStage()
	    {
	    }

	    public void OnPressActiveSkill(int skillId)
	    {
		    if (_arenaController == null)
			    return;

		    _arenaController.OnPressActiveSkill(skillId);
	    }

	    public void SetCountdownFinish()
	    {
		    if (_arenaController == null)
			    return;

		    _arenaController.SetCountdownFinish();
	    }

	    public void OnEmotionButtonDown(int emotionIndex)
	    {
		    if (_arenaController == null)
			    return;

		    _arenaController.OnEmotionButtonDown(emotionIndex);
	    }

	    public void OnMonsterHeaderCreate(GameObject header, int serial)
	    {
		    if (_arenaController == null)
			    return;

		    _arenaController.OnMonsterHeaderCreate(header, serial);
	    }

	    public void OnSummonerDamageUICreate(GameObject summonerDamageObject, bool isMyTeam)
	    {
		    if (_arenaController == null)
		    {
			    return;
		    }

		    _arenaController.OnSummonerDamageUICreate(summonerDamageObject, isMyTeam);
	    }

		/// <summary>
		/// Does nothing without an arena controller; otherwise it clears the selected mission to 0
		/// and marks reconnection as not needed before loading the lobby.
		/// </summary>
		public void OnReturnLobby()
	    {
		    if (_arenaController != null)
		    {
				MyInfo.Instance.SelectedMissionId = 0;
				MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.NoNeedReconnect;
		        GameManager.Instance.LoadGameContext(GameContextType.Lobby);
			}
	    }
	    
	    /// <summary>
	    /// The back-button handler is removed even when there is no arena controller, so the exit
	    /// popup cannot reopen after a surrender.
	    /// </summary>
	    public void OnSurrender()
	    {
		    if (_arenaController != null)
		    {
			    _arenaController.OnSurrender();
		    }

		    GameManager.Instance.BackButtonController.OnRemoveBack(OpenExitPopup);
	    }
    
	    [Event(EventAttributeType.OnWaitingArena)]
		public void OnWaitingArena(OnWaitingArenaParam param)
	    {
			// An error code of 0 needs no action here; any other value marks the stage as ended,
			// which also turns off reconnection through NoAttemptReconnection.
			if (param.ErrorCode == 0)
			{
			}
			else
			{
				IsStageEnd = true;
		    }
	    }

	    [Event(EventAttributeType.OnInitRoom)]
	    public void OnInitRoom(OnInitRoomParam param)
	    {
            // From room init onward the back button opens the exit popup; OnStageEnd, OnSurrender,
            // OpenExitPopup and OnDestroy remove it again.
            GameManager.Instance.BackButtonController.OnAddBack(OpenExitPopup);

		    InGameModel.Instance.MyTeamIsBlack = param.Info.Team == TeamType.Black ? true : false;
		    // Starts from the global turn-change MP value; single missions override it with the
		    // mission's TurnChangeMp, or with 0 when the entry is not an ArenaMissionInfo and the
		    // as-cast yields null.
		    InGameModel.Instance.AddTurnMp = StaticInfoManager.Instance.MpInfo.TurnChange;

		    if (MyInfo.Instance.IsSingleMission)
		    {
				var missionInfo = StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId] as ArenaMissionInfo;
				InGameModel.Instance.AddTurnMp = missionInfo?.TurnChangeMp ?? 0;
			}
		    InGameModel.Instance.Mp = param.SummonerCurrentMp;
		    InGameModel.Instance.CurrentTurn = 0;

		    List<global::Common.StaticData.Skill.SkillInfo> skillInfos = new List<global::Common.StaticData.Skill.SkillInfo>();

		    for (int i = 0; i < param.SkillInfos.Count; ++i)
		    {
			    int skillId = param.SkillInfos[i].Id;
			    if (skillInfos.Find(s => s.Id == skillId) == null)
			    {
				    skillInfos.Add(StaticInfoManager.Instance.SkillInfos[skillId]);
			    }
		    }
		    
			_view.OnSetSkillList(param.SkillInfos);
		    // The MP just stored in the model is pushed to the view with the Init reason, so the
		    // view's first MP value matches the model.
		    _view.OnSetMp(InGameModel.Instance.Mp, param.SummonerMaxMp, ChangeMpReason.Init);
	    }

	    [Event(EventAttributeType.OnRageMode)]
	    public void OnRageMode(OnRageModeParam param)
	    {
		    // The first argument is true when the rage event concerns the local player's team.
		    _view.OnSetRageMode(param.Team == MyInfo.Instance.Team, param.Active);
	    }

	    [Event(EventAttributeType.OnArenaMatchResult)]
	    public void OnArenaMatchResult(OnArenaMatchResultParam param)
	    {
		    // A mission id of 0 means no mission is selected, which leaves ArenaMissionType at
		    // None; OpenExitPopup and OnStageEnd branch on this value.
		    int missionId = MyInfo.Instance.SelectedMissionId;
		    if (missionId != 0)
		    {
			    // Direct cast, so any selected mission id must map to an ArenaMissionInfo. For AI
			    // match missions the enemy's displayed name is replaced with the mission's AI
			    // nickname before the view shows it.
			    ArenaMissionInfo missionInfo = (ArenaMissionInfo) StaticInfoManager.Instance.MissionInfos[missionId];
			    InGameModel.Instance.ArenaMissionType = missionInfo.MissionType;
                if (missionInfo is AIMatchMissionInfo)
                {
	                AIMatchMissionInfo ai = missionInfo as AIMatchMissionInfo;
	                param.EnemyUserInfo.Name = ai.AINickname.GetValue();
                }
		    }
		    else
		    {
			    InGameModel.Instance.ArenaMissionType = ArenaMissionType.None;
		    }

		    // The third argument is true when the local player's team is Black.
		    _view.OnShowMatchResult(param.MyUserInfo, param.EnemyUserInfo, param.MyUserInfo.TeamType == TeamType.Black, param.Skip);
		    int summonerId = param.MyUserInfo.SummonerId;
		    // The emotion list is looked up by the local player's summoner id.
		    _view.OnSetEmotionList(StaticInfoManager.Instance.EmotionInfos[summonerId]);
	    }

	    [Event(EventAttributeType.OnInitActor)]
	    public void OnInitActor(OnInitActorParam param)
	    {
		    bool isMyTeam = MyInfo.Instance.IsOurTeam(param.Info.Team);

		    // Only summoner actors also get the rage-mode HP threshold; every other actor type is
		    // set up as a monster.
		    if (param.Info.ActorInfo.Type == ActorType.Summoner)
		    {
				_view.OnSetSummonerInit(param.Info, isMyTeam, StaticInfoManager.Instance.MpInfo.RageModeHpThreshold);
			}
		    else
		    {
			    _view.OnSetMonsterInit(param.Info, isMyTeam);
			}
	    }

	    [Event(EventAttributeType.OnSetShotable)]
	    public void OnSetShotable(OnSetShotableParam param)
	    {
            // The first shotable event of the match enables the exit button once; later events
            // skip this.
            if (!IsEableExitButton)
            {
                IsEableExitButton = true;
                _view.OnUseExitButton();
            }

		    // Builds one map per team from serial to remaining turns, for example black pairs
		    // (3,0),(5,2) give {3:0, 5:2}. Dictionary.Add throws on a repeated serial, so each
		    // serial may appear only once per team list.
		    Dictionary<int, int> blackTeamInfo = new Dictionary<int, int>();
		    Dictionary<int, int> whiteTeamInfo = new Dictionary<int, int>();

		    foreach (OnSetShotableParam.SerialTurnPair serialTurn in param.BlackTeamShotRemainTurns)
		    {
			    blackTeamInfo.Add(serialTurn.Serial, serialTurn.RemainTurn);
		    }

		    foreach (OnSetShotableParam.SerialTurnPair serialTurn in param.WhiteTeamShotRemainTurns)
		    {
			    whiteTeamInfo.Add(serialTurn.Serial, serialTurn.RemainTurn);
		    }

		    // The view always gets the local team's map first and the enemy's second. This relies
		    // on MyTeamIsBlack having been set by OnInitRoom; when it is false, the white map goes
		    // first.
		    if (InGameModel.Instance.MyTeamIsBlack)
		    {
				_view.OnSetShotable(blackTeamInfo, whiteTeamInfo);
			}
			else
			{
				_view.OnSetShotable(whiteTeamInfo, blackTeamInfo);
			}
		    
	    }

	    [Event(EventAttributeType.OnSetCurrentActor)]
	    public void OnSetCurrentActor(OnSetCurrentActorParam param)
	    {
		    // The pick sound plays only for picks the player made, not for automatic selection.
		    if (!param.AutoSetting)
		    {
			    EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.PickShotSfxPath);
			 }
	    }

		[Event(EventAttributeType.OnChangeSummonerHp)]
	    public void OnChangeSummonerHp(OnChangeSummonerHpParam param)
	    {
		    // Both summoner HP handlers use the same view method; true here means the local
		    // summoner, and OnChangeEnemyHp passes false.
		    _view.OnChangeSummonerHp(true, param.Current, param.Max, param.Reason);
	    }

	    [Event(EventAttributeType.OnChangeMp)]
	    public void OnChangeMp(OnChangeMpParam param)
	    {
		    // The model MP is updated on every change so that model and view show the same value.
		    InGameModel.Instance.Mp = param.Mp;
		    _view.OnSetMp(param.Mp, param.MaxMp, param.Reason);
	    }

	    [Event(EventAttributeType.OnChangeEnemySummonerHp)]
	    public void OnChangeEnemyHp(OnChangeSummonerHpParam param)
	    {
		    _view.OnChangeSummonerHp(false, param.Current, param.Max, param.Reason);
	    }

	    [Event(EventAttributeType.OnChangeActorHp)]
	    public void OnChangeActorHp(OnChangeActorHpParam param)
	    {
		    _view.OnChangeActorHp(param.Serial, param.Current, param.DeltaHp, param.Max, param.Shield, param.DeltaShield);
	    }

	    [Event(EventAttributeType.OnSpecialAttack)]
		public void OnSpecialAttack(OnSpecialAttackParam param)
		{
		    _view.OnSpecialAttack(param.Serial, param.Type);
	    }

	    [Event(EventAttributeType.OnDead)]
	    public void OnDead(OnDeadParam param)
	    {
		    _view.OnDead(param.Serial);
	    }

	    [Event(EventAttributeType.OnReviveRemainTurn)]
	    public void OnReviveRemainTurn(OnReviveRemainTurnParam param)
	    {
		    _view.OnReviveRemainTurn(param.Serial, param.RemainTurn);
	    }

	    [Event(EventAttributeType.OnRevive)]
	    public void OnRevive(OnReviveParam param)
	    {
		    _view.OnRevive(param.Serial);
	    }

	    [Event(EventAttributeType.OnChangeTurn)]
	    public void OnChangeTurn(OnChangeTurnParam param)
	    {
		    // A turn change resets the combo count to 0. OnComboActionActivate only counts while
		    // IsMyTurn is true, so combos restart at 1 on each of the player's turns.
		    bool isMyTeam = MyInfo.Instance.IsOurTeam(param.Team);
		    InGameModel.Instance.IsMyTurn = isMyTeam;
			InGameModel.Instance.ComboCount = 0;
		    _view.OnChangeTurn(isMyTeam, param.SkipTurn);
		}

	    [Event(EventAttributeType.OnChangeTeamDamageRate)]
	    public void OnChangeTeamDamageRate(OnChangeTeamDamageRate param)
	    {
		    _view.OnChangeTeamDamageRate(param.DamageRate);
		}

	    [Event(EventAttributeType.OnChangeTurnRemainTime)]
	    public void OnChangeTurnRemainTime(OnChangeTurnRemainTimeParam param)
	    {
			// The last argument tells the view whether the timer belongs to the local team.
			_view.OnChangeTurnRemainTime(param.RemainSecond, param.LimitSecond, MyInfo.Instance.IsOurTeam(param.TeamType));
	    }

	    [Event(EventAttributeType.OnTurnTimeOver)]
	    public void OnTurnTimeOver(OnTurnTimeOverParam param)
	    {
		    if (MyInfo.Instance.IsOurTeam(param.TeamType))
		    {
			    _view.OnTurnTimeOver();
		    }
		    else
		    {
			    _view.OnTurnTimeOverEnemey();
			}
	    }

	    [Event(EventAttributeType.OnToggleSkillResult)]
		public void OnToggleSkillResult(OnToggleSkillResultParam param)
		{
			// The instant-skill type comes from the static skill table, keyed by the toggled
			// skill's id.
			global::Common.StaticData.Skill.SkillInfo skillInfo = StaticInfoManager.Instance.SkillInfos[param.SkillId];
			InstantSkillType instantSkillType = skillInfo.InstantSkillType;
		    _view.OnToggleSkillResult(param.SkillId, param.Result, param.ToggledSkillIds, instantSkillType);
		}
	    
		[Event(EventAttributeType.OnSkillActive)]
		public void OnSkillActive(OnSkillActiveParam param)
		{
		    _view.OnSkillActive(param.SkillIds, param.IsMyTeam);
		}

	    [Event(EventAttributeType.OnInstantSkillActive)]
	    public void OnInstantSkillActive(OnInstantSkillActiveParam param)
	    {
		    // In multiplayer only the local team's instant skills are shown; in single play both
		    // teams' are shown.
		    if (!MyInfo.Instance.IsSinglePlay && !param.IsMyTeam)
		    {
			    return;
		    }
		    _view.OnInstantSkillActive(param.SkillId);
	    }

		[Event(EventAttributeType.OnShowSkillMarking)]
		public void OnShowSkillMarking(OnShowSkillMarkingParam param)
		{
		    _view.OnShowSkillMarking(param.Serial, param.SkillId);
		}

	    [Event(EventAttributeType.OnSkillAttack)]
	    public void OnSkillAttack(OnSkillAttackParam param)
	    {
		    // A skill attack hides the marking that OnShowSkillMarking put on the same target for
		    // that skill.
		    _view.OnHideSkillMarking(param.TargetSerial, param.SkillId);
	    }

	    [Event(EventAttributeType.OnShowSpeechBubble)]
	    public void OnShowSpeechBubble(OnShowSpeechBubbleParam param)
	    {
		    // Skill speech uses the text sent with the event. Summoner-action speech is read from
		    // static data by InfoId and is null when that entry has no SpeechText. Any other type
		    // stays empty, and empty or null text shows no bubble.
		    string speech = string.Empty;
		    switch (param.Type)
		    {
				case OnShowSpeechBubbleParam.SpeechType.Skill:
					speech = param.SpeechText;
					break;
				case OnShowSpeechBubbleParam.SpeechType.SummonerAction:
					speech = StaticInfoManager.Instance.SummonerActionInfos[param.InfoId].ClientInfo.SpeechText?.GetValue();
					break;
			}

		    if (!string.IsNullOrEmpty(speech))
		    {
				_view.OnShowSpeechBubble(param.IsMyTeam, speech);
			}
	    }

	    [Event(EventAttributeType.OnSkillCoolTimeChange)]
	    public void OnSkillCoolTimeChange(OnSkillCoolTimeChangeParam param)
	    {
		    _view.OnSkillCoolTimeChange(param.SkillId, param.CoolTime);
		}

	    [Event(EventAttributeType.OnLostConnection)]
	    public void OnLostConnection(OnLostConnectionParam param)
	    {
		    // After the stage has ended, a lost connection is ignored.
		    if (NoAttemptReconnection)
			    return;

			// A single arena game reloads its own context. Any other mode resets the reconnect
			// state to None, calls CoroutineManager.Init and returns to the lobby.
			if(GameManager.Instance.CurrentContextType == GameContextType.SingleArenaGame)
		    {
			    GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
		    }
			else
			{
				MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.None;
				CoroutineManager.Init();
			    GameManager.Instance.LoadGameContext(GameContextType.Lobby);
		    }

		}

	    [Event(EventAttributeType.OnShot)]
	    public void OnShot(OnShotParam param)
	    {
		    _view.OnShot(param.MonsterSerial);
	    }

	    [Event(EventAttributeType.OnSummonerFaintChanged)]
	    public void OnSummonerFaintChanged(OnSummonerFaintChangedParam param)
	    {
		    _view.OnSummonerFaintChanged(MyInfo.Instance.IsOurTeam(param.Team), param.Turn);
	    }

	    [Event(EventAttributeType.OnInputPress)]
	    public void OnInputPress(OnInputPressParam param)
		{
	        _view.OnInputPress();
	    }

	    [Event(EventAttributeType.OnInputRelease)]
	    public void OnInputRelease(OnInputReleaseParam param)
	    {
	        _view.OnInputRelease();
	    }

	    [Event(EventAttributeType.OnStageEnd)]
	    public void OnStageEnd(OnStageEndParam param)
	    {
		    // Marks the stage as ended before anything else, so a connection drop while the end
		    // screen is shown does not reload a context.
		    IsStageEnd = true;
			_view.OnStageEnd(param.WonTeam);
            // The mission state message is closed only for mission games, since non-mission games
            // have ArenaMissionType None.
            if (InGameModel.Instance.ArenaMissionType != ArenaMissionType.None)
            {
	            MissionStateMessage.Instance.OnClose();
            }
		    GameManager.Instance.BackButtonController.OnRemoveBack(OpenExitPopup);
		}

		[Event(EventAttributeType.OnStageResult)]
		public void OnStageResult(OnStageResultParam param)
		{
			_view.OnStageResult(param);
			// LobbyModel stores the inverse of the win flag.
			LobbyModel.Instance.isLose = !param.IsWin;
		}

		[Event(EventAttributeType.OnFailPickMonster)]
		public void OnFailPickMonster(OnFailPickMonsterParam param)
		{
			_view.OnFailPickMonster(param.MonsterSerial, param.Reason);
		}

		[Event(EventAttributeType.OnEmotionSpeech)]
		public void OnEmotionSpeech(OnEmotionSpeechParam param)
		{
			_view.OnEmotionSpeech(MyInfo.Instance.IsOurTeam(param.Team), param.StateInfo.AnimationPath);
		}

		[Event(EventAttributeType.OnMonsterLongPressed)]
		public void OnMonsterLongPressed(OnMonsterLongPressedParam param)
		{
			_view.OnShowMonsterTooltip(param.Serial);
		}

		[Event(EventAttributeType.OnShowShotDragUI)]
		public void OnShowShotDragUI(OnShowShotDragUIParam param)
		{
			// The drag hint is shown only when forced; other show requests are ignored, but hide
			// requests always reach the view.
			if (!param.IsForceMessage)
			{
				return;
			}
			
			_view.OnShotMonsterPress(param.HandPosition, param.MessagePosition, param.IsForceMessage);
		}

		[Event(EventAttributeType.OnChangeShotDragUIAngle)]
		public void OnChangeShotDragUIAngle(OnChangeShotDragUIAngle param)
		{
			_view.OnChangeShotDragUIAngle(param.Angle);
		}

	    [Event(EventAttributeType.OnHideShotDragUI)]
		public void OnHideShotDragUI(OnHideShotDragUIParam param)
		{
			_view.OnHideMonsterPress(param.IsForceHide);
		}

		[Event(EventAttributeType.OnMonsterRemoved)]
		public void OnMonsterRemoved(OnMonsterRemovedParam param)
		{
			_view.OnMonsterRemoved(param.Serial);
		}

		[Event(EventAttributeType.OnRetryMissionStart)]
		public void OnRetryMissionStart(EventParamType param)
		{
			// The view's mission-reset loading state is on between OnRetryMissionStart and
			// OnRetryMissionDone.
			_view.OnMissionResetLoading(true);
		}

		[Event(EventAttributeType.OnRetryMissionDone)]
		public void OnRetryMissionDone(EventParamType param)
		{
			_view.OnMissionResetLoading(false);
		}

		[Event(EventAttributeType.OnMonsterAliveGainMp)]
		public void OnMonsterAliveGainMp(OnMonsterAliveGainMpParam param)
		{
			_view.OnMonsterAliveGainMp(MyInfo.Instance.IsOurTeam(param.Team), param.MpAmount);
		}

		[Event(EventAttributeType.OnMonsterAcceleration)]
		public void OnMonsterAcceleration(OnMonsterAccelerationParam param)
		{
			_view.OnMonsterAcceleration(param.Serial);
		}
		
		[Event(EventAttributeType.OnArenaRecovering)]
		public void OnArenaRecovering(OnArenaRecoveringParam param)
		{
			_view.OnArenaRecovering(param.Ended);
		}
	    
	    [Event(EventAttributeType.OnEnemySurrender)]
	    public void OnEnemySurrender(EventParamType param)
	    {
		    _view.OnEnemySurrender();
	    }

	    /// <summary>
	    /// Bound to the back button; it does nothing until OnSetShotable has enabled the exit
	    /// button.
	    /// </summary>
	    public void OpenExitPopup()
	    {
		    if (!IsEableExitButton)
			    return;

		    // The handler detaches itself while a popup may be open. Closing the popup re-adds it
		    // through OnUseBack, and retrying re-adds it through OnRetryMission.
		    GameManager.Instance.BackButtonController.OnRemoveBack(OpenExitPopup);
		    
			// UnlimitWinTurn missions show no popup at all.
			if(InGameModel.Instance.ArenaMissionType == ArenaMissionType.UnlimitWinTurn)
			    return;
		    
		    // Free missions offer both surrender (red) and retry (blue); every other mission type
		    // offers only surrender.
		    if(InGameModel.Instance.ArenaMissionType == ArenaMissionType.Free)
		    {
			    MessageBox messageBox = MessageBox.Instance;
			    messageBox.OnCloseButtonClick += OnUseBack;
			    messageBox.AddButton(Localizing.Instance.GetValue("UI.Mission.GiveUPopupWindow.Button.Out"), () => { OnSurrender(); },
				    UIButton.ColorType.Red);
			    messageBox.AddButton(Localizing.Instance.GetValue("UI.Mission.GiveUPopupWindow.Button.Retry"), () => { OnRetryMission(); },
				    UIButton.ColorType.Blue);
			    messageBox.Open(Localizing.Instance.GetValue("UI.Mission.GiveUPopupWindow.Title"), Localizing.Instance.GetValue("UI.Mission.GiveUPopupWindow.Desc"));
		    }
		    else
		    {
			    MessageBox messageBox = MessageBox.Instance;
			    messageBox.OnCloseButtonClick += OnUseBack;
			    messageBox.AddButton(Localizing.Instance.GetValue("UI.GiveUPopupWindow.Button"), () => { OnSurrender(); }, UIButton.ColorType.Red);
			    messageBox.Open(Localizing.Instance.GetValue("UI.GiveUPopupWindow.Title"), Localizing.Instance.GetValue("UI.GiveUPopupWindow.Desc"));
		    }
	    }

	    [Event(EventAttributeType.OnComboActionActivate)]
	    public void OnComboActionActivate(OnComboActionActivateParam param)
	    {
		    // Combos count only during the local player's turn; three activations in one turn show
		    // 1, 2 and then 3.
		    if (InGameModel.Instance.IsMyTurn)
		    {
			    InGameModel.Instance.ComboCount++;
			    _view.OnShowComboCount(InGameModel.Instance.ComboCount, param.Serial);
		    }
	    }

	    [Event(EventAttributeType.OnHaveDoneAllDamage)]
	    public void OnHaveDoneAllDamage(EventParamType param)
	    {
		    // The all-damage-done view update fires only on the local player's turn.
		    if (InGameModel.Instance.IsMyTurn)
		    {
			    _view.OnHaveDoneAllDamage();
		    }
	    }

	    /// <summary>
	    /// Runs when the popup's close button is used and makes the back button open the exit popup
	    /// again.
	    /// </summary>
	    private void OnUseBack()
	    {
		    GameManager.Instance.BackButtonController.OnAddBack(OpenExitPopup);
	    }
	    /// <summary>
	    /// Reattaches the back-button handler before passing the retry to the arena controller.
	    /// </summary>
	    private void OnRetryMission()
	    {
		    GameManager.Instance.BackButtonController.OnAddBack(OpenExitPopup);
		    _arenaController.OnRetryMission();
	    }
	    
	    private void OnQuit()
	    {
		    Application.Quit();
	    }
    }   
}
