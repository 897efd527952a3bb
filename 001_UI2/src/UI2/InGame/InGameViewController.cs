/*
 * Drives the in-game arena HUD: it turns calls from the InGameManager on the same GameObject into
 * changes on serialized widgets and on prefabs loaded through BundleManager. Awake loads the
 * shared prefabs and wires the emotion buttons. OnWaitingArena and OnShowMatchResult then run the
 * intro chain: matching view, then VS, loading and fight animations, then the manager's
 * SetCountdownFinish. Monster headers and their damage fonts are created per actor and kept in
 * lists that later calls search by serial. OnStageResult builds a result view that depends on the
 * mission and match type. The team info stored by OnShowMatchResult is read later by the emotion
 * and result code, so it has to be called first.
 */
using UnityEngine;
using System.Collections.Generic;
using UI2.InGame.View;
using DynamicInfo;
using Events;
using UI2.Common;
using Effect;
using System;
using UI2.Mission;
using Utility;
using UI2;
using ArenaMissionType = global::Common.Types.ArenaMissionType;

namespace UI2.InGame
{
	/// <summary>
	/// ViewController 역할 - FSM Controller 외에 오직 UI 만 조작한다.
	/// </summary>
	public class InGameViewController : MonoBehaviour
	{
		[SerializeField] private Canvas _canvas;
		[SerializeField] private AccountInfo _enemyAccountInfo;
		[SerializeField] private SummonerGauge _enemySummonerGauge;
		[SerializeField] private SummonerGauge _mySummonerGauge;
		[SerializeField] private ManaGauge _manaGauge;
		[SerializeField] private SkillList _skillContainer;
		[SerializeField] private GameObject _monsterHeaderContainer;
		[SerializeField] private MonsterHeader _monsterHeader;
		[SerializeField] private SpeechBubble _mySpeechBubble;
		[SerializeField] private SpeechBubble _enemySpeechBubble;
		[SerializeField] private StateMessage _stateMessage;
		[SerializeField] private VS _vs;
		[SerializeField] private Fight _fight;
		[SerializeField] private UnityEngine.UI.Image _blank;
		[SerializeField] private MonsterIcon _deadMonsterIcon;
		[SerializeField] private UnityEngine.UI.GridLayoutGroup _enemyDeadMonsters;
		[SerializeField] private UnityEngine.UI.GridLayoutGroup _myDeadMonsters;
		[SerializeField] private EmotionMenu _emotionMenu;
		[SerializeField] private UIButton _emotionOnButton;
		[SerializeField] private UIButton _emotionOffButton;
		[SerializeField] private EmotionBubble _myEmotionBubble;
		[SerializeField] private EmotionBubble _enemyEmotionBubble;
		[SerializeField] private TotalDMG _totalDMG;
		[SerializeField] private InstantSkillCasting _instantSkillCasting;
		[SerializeField] private ActiveSkillList _activeSkillList;
		[SerializeField] private MarkingSkillList _myMarkingSkillList;
		[SerializeField] private MarkingSkillList _enemyMarkingSkillList;
		[SerializeField] private UnityEngine.UI.Button _exitButton;
		[SerializeField] private GameObject _shotMessage;
        [SerializeField] private MapLoading _loading;
        [SerializeField] private AchievedDamageRateLine _achievedDamageRateLine;
        [SerializeField] private GameObject _arenaRecoveringPanel;
        [SerializeField] private GameObject _surrenderMessage;
        /// <summary>
        /// Taken from the same GameObject in Awake; every gameplay request from this view
        /// (emotions, skills, exit, countdown, return to lobby) goes back through it.
        /// </summary>
        private InGameManager _inGameManager;

		/// <summary>
		/// One entry per OnSetMonsterInit call; almost every per-actor method searches this list by
		/// Info.Serial, and entries are never removed here.
		/// </summary>
		private List<UI2.InGame.View.MonsterHeader> _monsterHeaders = new List<UI2.InGame.View.MonsterHeader>();
		/// <summary>
		/// Damage fonts taken from each monster header, searched by Serial; OnMonsterRemoved is the
		/// only place entries are removed and destroyed.
		/// </summary>
		private List<DamageFont> _damageFonts = new List<DamageFont>();
		/// <summary>
		/// Dead-monster icons, at most one per serial; an entry leaves the list on revive or when
		/// its revive countdown reaches zero.
		/// </summary>
		private List<MonsterIcon> _deadMonsterList = new List<MonsterIcon>();
		/// <summary>
		/// Set only by OnSetShotTimer; the calls on it use null-conditional access, so turn changes
		/// before it is set only skip the timer update.
		/// </summary>
		private Timer _shotTimer;
		private Matching _matching;
		/// <summary>
		/// Holds the prefab itself, not an instance; OnSpecialAttack clones it under the targeted
		/// monster header each time.
		/// </summary>
		private GameObject _specialAttackObj;
		private GameObject _outlineObj;
		/// <summary>
		/// True while the shot guide was shown in forced mode; it makes OnHideMonsterPress ignore
		/// hides that are not forced.
		/// </summary>
		private bool _isForceShotDragUI;
		/// <summary>
		/// Starts true; OnEmotionSpeech drops incoming emotions while this is false.
		/// </summary>
		private bool _isEmotionOn = true;

		/// <summary>
		/// Created on first use by OnMissionResetLoading and reused afterwards.
		/// </summary>
		private GameObject _missionRestartLoading;

        /// <summary>
        /// Two instances of the same summoner damage prefab, one per side, created in Awake and
        /// reused for the whole match.
        /// </summary>
        private DamageFont _myDamageFont;
        private DamageFont _enemyDamageFont;

        // 결과 창에 팀 정보 표시를 위해 저장
        private Events.OnArenaMatchResultParam.TeamInfo _blueTeam;
        private Events.OnArenaMatchResultParam.TeamInfo _redTeam;

        /// <summary>
        /// Five combo texts in order; OnShowComboCount uses index count - 1.
        /// </summary>
        private List<GameObject> _combo;

		/// <summary>
		/// Loads and instantiates every shared prefab up front, so later callbacks only toggle,
		/// move or clone them.
		/// </summary>
		private void Awake()
		{
			_inGameManager = GetComponent<InGameManager>();

			// The blank cover stays visible until OnShowMatchResult hides it when the match
			// starts.
			_blank.gameObject.SetActive(true);
			_specialAttackObj = BundleManager.Load<GameObject>("ui2/in_game:SpecialAttack");			
			// A single outline instance, hidden straight away and later shown only between
			// OnInputPress and OnInputRelease.
			_outlineObj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:ShotOutline"));

            var prefab = BundleManager.Load<GameObject>("ui2/in_game:SummonerDamage");
            _myDamageFont = GameObject.Instantiate(prefab).GetComponent<DamageFont>();
            _enemyDamageFont = GameObject.Instantiate(prefab).GetComponent<DamageFont>();

			_outlineObj.SetActive(false);

            _combo = new List<GameObject>();
            // Combo texts start under the canvas; OnShowComboCount moves one under a monster
            // header, and OnChangeTurn pulls them all back under this object.
            _combo.Add(GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Combo1"), _canvas.transform));
            _combo.Add(GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Combo2"), _canvas.transform));
            _combo.Add(GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Combo3"), _canvas.transform));
            _combo.Add(GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Combo4"), _canvas.transform));
            _combo.Add(GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Combo5"), _canvas.transform));
            foreach (var v in _combo)
                v.SetActive(false);

			// Wired last, after all loads, so the emotion buttons start in their default on state.
			OnSetEmotionButton();
		}

		/// <summary>
		/// In a Study match the on button is hidden and no listener is added, so the emotion menu
		/// can't be opened there.
		/// </summary>
		private void OnSetEmotionButton()
		{
			if (MyInfo.Instance.MatchType == global::Common.Types.ArenaMatchType.Study)
			{
				_emotionOnButton.gameObject.SetActive(false);
				return;
			}

			_emotionOnButton.onClick.AddListener(EmotionButtonClick);
			_emotionMenu.ClickAction = EmotionMenuClick;
		}

		/// <summary>
		/// Closing the menu reapplies the current on/off state, which hides the menu and restores
		/// the single visible button; a negative index closes the menu without sending an emotion.
		/// </summary>
		private void EmotionMenuClick(int index)
		{
			OnSetEmotionState(_isEmotionOn);

			if (index >= 0)
				_inGameManager.OnEmotionButtonDown(index);
		}

		/// <summary>
		/// Shows the menu with both buttons and replaces their listeners, so while it is open the
		/// buttons choose a state instead of reopening the menu.
		/// </summary>
		private void EmotionButtonClick()
		{
			Effect.EffectManager.Instance.PlayUISound(global::Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.CommonPopupShowSfxPath);
			_emotionMenu.gameObject.SetActive(true);
			_emotionOffButton.gameObject.SetActive(true);
			_emotionOnButton.gameObject.SetActive(true);

			_emotionOffButton.onClick.RemoveAllListeners();
			_emotionOnButton.onClick.RemoveAllListeners();
			_emotionOffButton.onClick.AddListener(() => OnSetEmotionState(false));
			_emotionOnButton.onClick.AddListener(() => OnSetEmotionState(true));
		}

		/// <summary>
		/// When the state flips, the two buttons swap local positions so the button that stays
		/// visible always sits in the same spot. Listeners are then rebuilt so only the visible
		/// button reopens the menu.
		/// </summary>
		private void OnSetEmotionState(bool isOn)
		{
			if (_isEmotionOn != isOn)
			{
				var vec = _emotionOnButton.gameObject.transform.localPosition;
				Vector3 tempPos = new Vector3() { x = vec.x, y = vec.y, z = vec.z };
				_emotionOnButton.gameObject.transform.localPosition = _emotionOffButton.gameObject.transform.localPosition;
				_emotionOffButton.gameObject.transform.localPosition = tempPos;
			}

			_isEmotionOn = isOn;
			_emotionMenu.OnSetState(isOn);
			_emotionOffButton.onClick.RemoveAllListeners();
			_emotionOnButton.onClick.RemoveAllListeners();

			if (isOn)
				_emotionOnButton.onClick.AddListener(EmotionButtonClick);
			else
				_emotionOffButton.onClick.AddListener(EmotionButtonClick);

			_emotionOffButton.gameObject.SetActive(!isOn);
			_emotionOnButton.gameObject.SetActive(isOn);
			_emotionMenu.gameObject.SetActive(false);
		}

		/// <summary>
		/// The matching view is parented to the canvas and is destroyed again in OnShowMatchResult.
		/// </summary>
		public void OnWaitingArena()
		{
			_matching = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Matching"), _canvas.transform, false)?.GetComponent<Matching>();
		}
		
		/// <summary>
		/// Starts the match intro and stores both teams for later use. Outside Tutorial and Elite
		/// the chain is: VS animation, then loading shown, then loading finish, then
		/// OnFinishLoading. Tutorial and Elite skip VS and hide the enemy account info. With skip
		/// set, OnFinishLoading runs at once, so the countdown ends without waiting for any
		/// animation.
		/// </summary>
		public void OnShowMatchResult(Events.OnArenaMatchResultParam.TeamInfo blueTeam, Events.OnArenaMatchResultParam.TeamInfo redTeam, bool isBlueTeamFirst, bool skip)
		{
			GameObject.Destroy(_matching?.gameObject);
			
			_redTeam = redTeam;
			_blueTeam = blueTeam;

			_blank.gameObject.SetActive(false);
			// The surrender button gets its listener here but stays hidden until OnUseExitButton
			// shows it.
			_exitButton.onClick.AddListener(_inGameManager.OpenExitPopup);
			_exitButton.gameObject.SetActive(false);

			// 유저 정보가 없다면 숨김
			_enemySummonerGauge.gameObject.SetActive(_redTeam.SummonerId != 0);

			// The emotion menu is set up with the blue team's summoner id, which is treated as the
			// local player's side.
			_emotionMenu.OnInit(_blueTeam.SummonerId);

			AccountInfoModel enemyInfo = new AccountInfoModel(redTeam.Name, "GuildName", string.Empty, string.Empty, redTeam.ArenaPoint, redTeam.Country);
			_enemyAccountInfo.OnSetInfo(enemyInfo);
			_enemyAccountInfo.gameObject.SetActive(InGameModel.Instance.ArenaMissionType != ArenaMissionType.Tutorial && InGameModel.Instance.ArenaMissionType != ArenaMissionType.Elite);

            // 턴 플레이어 메시지 노출 처리
            _loading.OnSetTurnMessage(isBlueTeamFirst);

            // Without skip, the fight step waits on the loading animation's finish event.
            if (skip)
                OnFinishLoading(true);
            else
                _loading.OnFInishLoadingAni.AddListener(() => OnFinishLoading(skip));

            if (InGameModel.Instance.ArenaMissionType == ArenaMissionType.Tutorial || InGameModel.Instance.ArenaMissionType == ArenaMissionType.Elite)
                _loading.OnShow(false);
            else
            {
                _fight.OnSetData(isBlueTeamFirst, blueTeam, redTeam);
                _vs.OnFInishVsAni.AddListener(() => _loading.OnShow(true));

                _vs.OnShow(blueTeam.Name, blueTeam.SummonerId, blueTeam.Country,
                           redTeam.Name, redTeam.SummonerId, redTeam.Country,
                           blueTeam.ArenaPoint, redTeam.ArenaPoint, isBlueTeamFirst, false);
            }
        }

        /// <summary>
        /// In Study matches, or when skipping, the fight banner is destroyed and the countdown ends
        /// at once; otherwise the countdown ends only when the fight animation finishes.
        /// </summary>
        private void OnFinishLoading(bool skip)
        {
            if (MyInfo.Instance.MatchType != global::Common.Types.ArenaMatchType.Study && !skip)
            {
                _fight.OnFinishAni.AddListener(() => OnFinishFight());
                _fight.OnShow();
            }
            else
            {
                GameObject.Destroy(_fight.gameObject);
                _inGameManager.SetCountdownFinish();
            }
        }

        private void OnFinishFight()
        {
            _inGameManager.SetCountdownFinish();
        }

        /// <summary>
        /// Sets up one side's summoner gauge and damage font. The gauge stores the serial, and
        /// OnShowSkillMarking uses it to tell summoners from monsters. Only the enemy's max HP is
        /// added to _totalDMG, so with enemy monsters also added in OnSetMonsterInit it sums all
        /// enemy HP.
        /// </summary>
        public void OnSetSummonerInit(Actor.BaseInfo Info, bool isMyTeam, float rageModeHp)
		{
			var max = Info.MaxHp;
			var current = Info.Hp;

			if (isMyTeam)
			{
				_mySummonerGauge.Serial = Info.Serial;
				_mySummonerGauge.OnSetValue(current, max);
				_mySummonerGauge.OnSetRageMode(rageModeHp);

                _myDamageFont.OnSetInit(Info.Serial, max);
				_inGameManager.OnSummonerDamageUICreate(_myDamageFont.gameObject, true);
			}
			else
			{
				_enemySummonerGauge.Serial = Info.Serial;
				_enemySummonerGauge.OnSetValue(current, max);
				_enemySummonerGauge.OnSetRageMode(rageModeHp);

                _enemyDamageFont.OnSetInit(Info.Serial, max);
				_totalDMG.OnAddMaxHp(max);
				_inGameManager.OnSummonerDamageUICreate(_enemyDamageFont.gameObject, false);
			}
		}

		/// <summary>
		/// Only the local team entering rage mode changes the mana gauge; enemy rage and
		/// deactivation are ignored here.
		/// </summary>
		public void OnSetRageMode(bool isMyTeam, bool active)
		{
			if (isMyTeam && active)
				_manaGauge.OnSetRageModeMana();
		}
		
		/// <summary>
		/// Clones the template header into the container, sizes it, registers the header and its
		/// damage font by serial, and hands the object to the manager.
		/// </summary>
		public void OnSetMonsterInit(Actor.BaseInfo Info, bool isMyTeam)
		{
			var monster = GameObject.Instantiate(_monsterHeader.gameObject, _monsterHeaderContainer.transform, false);

			var headerMonsterController = monster.GetComponent<MonsterHeader>();
			int monsterLevel = Info.ActorInfo.HpGaugeSizeLevel;

			// HpGaugeSizeLevel indexes the configured gauge widths. With three widths configured,
			// level 2 uses the third width, while level 3 logs an error and keeps the template
			// width.
			if (monsterLevel >= global::Common.StaticInfo.StaticInfoManager.Instance.DirectingInfo.UI.MonsterHpGaugeSizes.Count)
			{
				UnityEngine.Debug.LogError(string.Format("MonsterHpGaugeSize not found, {0}", monsterLevel));
			}
			else
			{
				var rect = headerMonsterController.GetComponent<RectTransform>();
				rect.sizeDelta = new Vector2(global::Common.StaticInfo.StaticInfoManager.Instance.DirectingInfo.UI.MonsterHpGaugeSizes[monsterLevel], rect.sizeDelta.y);
			}

			MonsterHeaderInfo headerInfo = new MonsterHeaderInfo()
			{
				Serial = Info.Serial,
				Hp = Info.Hp,
				MaxHp = Info.MaxHp,
				Level = Info.Level,
				IsMyTeam = isMyTeam,
				Id = Info.Id,
			};
			headerMonsterController.OnSet(headerInfo);
			_monsterHeaders.Add(headerMonsterController);

			// The damage font lives inside the header clone; registering it lets OnChangeActorHp
			// and OnMonsterAcceleration find it by serial.
			var damageFont = headerMonsterController.GetComponentInChildren<DamageFont>();
			damageFont.OnSetInit(headerInfo.Serial, headerInfo.MaxHp);
			_damageFonts.Add(damageFont);

			_inGameManager.OnMonsterHeaderCreate(monster, Info.Serial);

			// Enemy monster HP joins the summoner HP in the damage total's maximum.
			if (!isMyTeam)
				_totalDMG.OnAddMaxHp(headerInfo.MaxHp);
		}

		public void OnSetShotTimer(Timer shotTimer)
		{
			_shotTimer = shotTimer;
		}

		public void OnUseExitButton()
		{
			// Tutorial is the only mission type that keeps the button hidden.
			_exitButton.gameObject.SetActive(InGameModel.Instance.ArenaMissionType != ArenaMissionType.Tutorial); // 연습 모드에서는 항복 버튼을 쓰지 못한다.
		}

		/// <summary>
		/// Each dictionary maps a serial to the value passed to that header's OnSetTurn; every key
		/// is expected to have a header created by OnSetMonsterInit.
		/// </summary>
		public void OnSetShotable(Dictionary<int, int> myTeam, Dictionary<int, int> enemyTeam)
		{
			MonsterHeader target;
			foreach(var monster in myTeam)
			{
				target = _monsterHeaders.Find(x => x.Info.Serial == monster.Key);
				target.OnSetTurn(monster.Value);
			}

			foreach (var monster in enemyTeam)
			{
				target = _monsterHeaders.Find(x => x.Info.Serial == monster.Key);
				target.OnSetTurn(monster.Value);
			}
		}

		public void OnShot(int serial)
		{
			// Resets the hand rotation set by OnChangeShotDragUIAngle.
			_shotMessage.transform.Find("ShotHandMotion").transform.rotation = Quaternion.identity;
		}

		public void OnSetSkillList(List<OnInitRoomParam.SkillInfo> infos)
		{
			// The mana gauge is hidden when there are no skills; OnChangeTurn checks activeSelf
			// before resetting its preview.
			_manaGauge.gameObject.SetActive(infos.Count > 0);
			_skillContainer.OnSetList(infos, _inGameManager.OnPressActiveSkill, OnShowSkillTooltip);
		}

		public void OnSetMp(int value, int max, global::Common.Types.ChangeMpReason reason)
		{
			switch (reason)
			{
				case global::Common.Types.ChangeMpReason.ChangeTurn:
					break;
				case global::Common.Types.ChangeMpReason.AliveMonsterBonus:
				case global::Common.Types.ChangeMpReason.ActiveSkill:
				case global::Common.Types.ChangeMpReason.SlingAction:
					break;
				case global::Common.Types.ChangeMpReason.RageMode:
					break;
			}

			// The gauge is updated first, then the skill list re-evaluates its icons against the
			// new mana.
			_manaGauge.OnSetValue(value, max);
			_skillContainer.OnCheckMp();
		}

		public void OnSetEmotionList(global::Common.StaticData.EmotionInfo list)
		{
		}
		
		/// <summary>
		/// A missing bubble on either side simply drops the message.
		/// </summary>
		public void OnShowSpeechBubble(bool isMyTeam, string message)
		{
			if (isMyTeam)
			{
				if (_mySpeechBubble == null)
					return;
				_mySpeechBubble.OnSet(message);
			}
			else
			{
				if (_enemySpeechBubble == null)
					return;
				_enemySpeechBubble.OnSet(message);
			}
		}

		/// <summary>
		/// Clears per-turn visuals before the new turn. Combo texts are pulled back from monster
		/// headers and hidden, and per-monster fonts are reset. The timer is recoloured for the
		/// side whose turn it is.
		/// </summary>
		public void OnChangeTurn(bool isMyTeam, bool isSkipTurn)
		{
            foreach (var v in _combo)
            {
                v.transform.SetParent(this.gameObject.transform);
                v.SetActive(false);
            }

            foreach (var v in _damageFonts)
			    v.OnReset();

			_shotTimer?.OnSetColor(isMyTeam);

			if (isMyTeam)
			{
				if (isSkipTurn)
					_stateMessage.OnShowSkipTurnMessage(isMyTeam);
				else if (InGameModel.Instance.ArenaMissionType != ArenaMissionType.None)
				{
					// In missions, the my-turn message only appears for AI missions, AI match
					// missions and tutorials. Outside missions it always appears.
					var info = (global::Common.StaticData.Mission.ArenaMissionInfo)global::Common.StaticInfo.StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId];
					// The mission entry for the selected id is cast to ArenaMissionInfo, so that
					// id must map to one.
					if (!string.IsNullOrEmpty(info.AIId) || info is global::Common.StaticData.Mission.AIMatchMissionInfo || info.MissionType == ArenaMissionType.Tutorial)
						_stateMessage.OnShowMyTurn();
				}
				else
					_stateMessage.OnShowMyTurn();

			}
			else
			{
				if (isSkipTurn)
					_stateMessage.OnShowSkipTurnMessage(isMyTeam);
				else
					_stateMessage.OnShowEnemyTurn();
				// The mana gauge add step runs on every enemy turn, including skipped ones.
				_manaGauge.OnSetAddValue();
			}

			// Clears the mana cost preview left over from toggled skills, but only while the gauge
			// is shown.
			if (_manaGauge.gameObject.activeSelf)
				_manaGauge.OnSetPrev(0);

			// Summoner damage counters and gauge delta animations restart at every turn change.
			OnPlayerSummonerDeltaMotion();
		}

		public void OnChangeTeamDamageRate(float damageRate)
		{
			_stateMessage.OnShowDamageRateMessage(damageRate);
		}

		public void OnHaveDoneAllDamage()
		{
			_totalDMG.OnHaveDoneAllDamage();
		}

		/// <summary>
		/// Resets the turn damage total, then plays both summoner gauges' delta motion and clears
		/// both summoner damage fonts.
		/// </summary>
		public void OnPlayerSummonerDeltaMotion()
		{
			_totalDMG.OnReset();

			_enemySummonerGauge.OnPlayDeltaMotion();
			_mySummonerGauge.OnPlayDeltaMotion();
			
			_enemyDamageFont.OnReset();
			_myDamageFont.OnReset();
		}

		/// <summary>
		/// The timer is always refreshed, and a limit of 0 means an untimed turn with no warnings.
		/// For the local side, values 4 down to 0 show a countdown message. At exactly 4 that
		/// side's gauge plays its delta motion and its font resets, so 5 does nothing and 4
		/// triggers both.
		/// </summary>
		public void OnChangeTurnRemainTime(int remainSecond, int limitSecond, bool isMyteam)
		{
			_shotTimer?.OnSetTimer(remainSecond, limitSecond);

			if (limitSecond == 0)
				return;

			if (isMyteam)
			{
				if (remainSecond < 5 && remainSecond >= 0)
					_stateMessage.OnShowTimeMessage(remainSecond);

				if (remainSecond == 4)
				{
					_mySummonerGauge.OnPlayDeltaMotion();
                    _myDamageFont.OnReset();
				}
			}
			else
			{
				if (remainSecond == 4)
				{
					_enemySummonerGauge.OnPlayDeltaMotion();
					_enemyDamageFont.OnReset();
				}
			}
		}

		public void OnTurnTimeOver()
		{
			_stateMessage.OnShowTimeOver();
		}

		public void OnTurnTimeOverEnemey()
		{
			_stateMessage.OnShowTimeOverEnemy();
		}

		/// <summary>
		/// The damage font delta is taken from the gauge's old Value before OnSetValue overwrites
		/// it, so the order matters. With the gauge at 100 and current 70, the font shows -30.
		/// </summary>
		public void OnChangeSummonerHp(bool isMyTeam, int current, int max, global::Common.Types.ChangeHpReason reason)
		{
			if (isMyTeam)
			{
                _myDamageFont.OnSetValue(current - _mySummonerGauge.Value);

				_mySummonerGauge.OnSetValue(current, max, reason == global::Common.Types.ChangeHpReason.MonsterDied);
                // Rage mode starts at most once: only while the model flag is still false and the
                // stage hasn't ended, after which the flag stays set and the message isn't
                // repeated.
                if (!InGameModel.Instance.IsRageMode)
                {
                    var isRageModeStart = _mySummonerGauge.IsRageMode();
                    if (isRageModeStart && !_inGameManager.IsStageEnd)
                    {
                        InGameModel.Instance.IsRageMode = true;
                        _stateMessage.OnShowRageMode();
                    }
                }
			}
			else
			{
                // Enemy summoner HP lost during the local turn feeds the damage total; 100 to 70
                // adds 30, while healing or damage on the enemy's turn adds nothing.
                var deltaHP = current - _enemySummonerGauge.Value;
                if (InGameModel.Instance.IsMyTurn && deltaHP < 0)
                    _totalDMG.OnSetAddValue(Mathf.Abs(deltaHP));
				_enemyDamageFont.OnSetValue(deltaHP);

				_enemySummonerGauge.OnSetValue(current, max, reason == global::Common.Types.ChangeHpReason.MonsterDied);
			}
		}

		public void OnSummonerFaintChanged(bool isMyTeam, int turn)
		{
			if (isMyTeam)
				_mySummonerGauge.OnSetStun(turn);
			else
				_enemySummonerGauge.OnSetStun(turn);
		}

		/// <summary>
		/// Updates the header and damage font for one actor; an unknown serial skips the header
		/// updates. Only enemy monsters losing HP on the local turn add to the total, as |deltaHP +
		/// deltaShield|: -20 HP and -10 shield adds 30. A hit that only removes shield adds
		/// nothing, because deltaHP must be negative.
		/// </summary>
		public void OnChangeActorHp(int serial, int current, int deltaHP, int max, int shield, int deltaShield)
		{
			var target = _monsterHeaders.Find(x => x.Info.Serial == serial);
			if (target != null && target.Info.IsMyTeam == false && deltaHP < 0 && InGameModel.Instance.IsMyTurn)
				_totalDMG.OnSetAddValue(Mathf.Abs((deltaHP + deltaShield)));

			target?.OnSetHp(current);
			target?.OnSetShield(shield);
			target?.OnSetMax(max);

			var damageFont = _damageFonts.Find(x => x.Serial == serial);
			// The font shows HP and shield change combined, using the same sum as the damage
			// total.
			damageFont?.OnSetValue(deltaHP + deltaShield);
		}

		/// <summary>
		/// Marks the header dead, then adds one dead icon per serial under the matching team's
		/// grid. In missions the icon step runs only when the English comment below allows it.
		/// </summary>
		public void OnDead(int serial)
		{
			var target = _monsterHeaders.Find(x => x.Info.Serial == serial);
			target?.OnDead();

			// In missions, dead-unit icons are only added when the mission has an AI id or is an
			// AI match mission. Outside missions, no mission lookup is done.
			if (InGameModel.Instance.ArenaMissionType != ArenaMissionType.None)
			{               
				var info = (global::Common.StaticData.Mission.ArenaMissionInfo)global::Common.StaticInfo.StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId];
				if (string.IsNullOrEmpty(info.AIId) && !(info is global::Common.StaticData.Mission.AIMatchMissionInfo))
					return;
			}

			if (target == null)
				return;
			// 이미 등록된 몬스터 아이콘인지 체크한다.
			if (_deadMonsterList.Find(x => x.Serial == serial))
				return;
			
			var parent = target.Info.IsMyTeam ? _myDeadMonsters.transform : _enemyDeadMonsters.transform;
			var icon = GameObject.Instantiate(_deadMonsterIcon.gameObject, parent, false).GetComponent<MonsterIcon>();
			// Long touch opens the monster tooltip and a click shows the dead-monster system
			// message.
			icon.LongTouchAction += OnShowMonsterTooltip;
			icon.ClickAction += _stateMessage.OnDeadMonsterSystemMessage;
			icon.OnSetSerial(serial, target.Info.Id);
			_deadMonsterList.Add(icon);
		}

		/// <summary>
		/// Updates the icon's revive countdown; at 0 the serial leaves the list, so a later death
		/// can add an icon again.
		/// </summary>
		public void OnReviveRemainTurn(int serial, int remainTurn)
		{
			var target = _deadMonsterList.Find(x => x.Serial == serial);
			target?.OnSetTurn(remainTurn);

			if (remainTurn == 0)
				_deadMonsterList.Remove(target);
		}

		public void OnRevive(int serial)
		{
			var target = _monsterHeaders.Find(x => x.Info.Serial == serial);
			target?.OnRevive();

			// Removing a serial that has no icon leaves the list unchanged.
			var deadMonster = _deadMonsterList.Find(x => x.Serial == serial);
			_deadMonsterList.Remove(deadMonster);
			
			deadMonster?.OnSetTurn(0); // 죽은 목록 밑에 애니메이션
		}

		/// <summary>
		/// Shows feedback for a skill toggle, then always forwards it to the skill list. Select
		/// with an instant type shows the casting banner, worded differently for summoner-targeted
		/// skills, and Deselect hides it. Afterwards the mana preview is set to the total cost of
		/// the skills now active.
		/// </summary>
		public void OnToggleSkillResult(int id, global::Common.Types.ToggleSkillResult result, List<int> toggledSkillIds, global::Common.Types.InstantSkillType type)
		{
			switch (result)
			{
				case global::Common.Types.ToggleSkillResult.Not_Enough_Mana:
					_stateMessage.OnShowErrorMessage(Localizing.Instance.InGame_Not_Enough_Mana.GetValue());
					break;
				case global::Common.Types.ToggleSkillResult.Locked:
					_stateMessage.OnShowErrorMessage(Localizing.Instance.GetValue("UI.InGame.MissionInfo.SkillLocked"));
					break;
				case  global::Common.Types.ToggleSkillResult.Select:
					if (type != global::Common.Types.InstantSkillType.None)
					{
						var icon = _skillContainer.GetSkillIcon(id);
						string msg = string.Empty;
						if (type == global::Common.Types.InstantSkillType.MyTeam_Summoner)
							msg = Localizing.Instance.GetValue("UI.InGame.ToggleSkillResult.InstantSkillType.Summoner");
						else
							msg = Localizing.Instance.GetValue("UI.InGame.ToggleSkillResult.Instant");

						_instantSkillCasting.OnShow(msg, icon);
					}
					break;
				case global::Common.Types.ToggleSkillResult.Deselect:
					if (type != global::Common.Types.InstantSkillType.None)
						_instantSkillCasting.OnHide();
					break;
			}

			// toggledSkillIds can be null when this is reached from OnInstantSkillActive.
			_skillContainer.OnToggleSkill(id, result, toggledSkillIds, type != global::Common.Types.InstantSkillType.None);
			_manaGauge.OnSetPrev(_skillContainer.GetActiveSkillUsingCost());
		}

		/// <summary>
		/// The active-skill banner shows for either team. In multiplayer, enemy activations stop
		/// there; in single play they are also applied to the local skill list.
		/// </summary>
		public void OnSkillActive(List<int> ids, bool isMyteam)
		{
			_activeSkillList.OnShow(ids, isMyteam);

			if (!MyInfo.Instance.IsSinglePlay && !isMyteam)
				return;

			_skillContainer.OnSkillActive(ids);
			_manaGauge.OnSetPrev(_skillContainer.GetActiveSkillUsingCost());
		}

		public void OnInstantSkillActive(int id)
		{
			// An instant skill firing is treated as a Deselect, which hides the casting banner and
			// refreshes the skill list and mana preview.
			OnToggleSkillResult(id, global::Common.Types.ToggleSkillResult.Deselect, null, global::Common.StaticInfo.StaticInfoManager.Instance.SkillInfos[id].InstantSkillType);
		}

		/// <summary>
		/// Monster headers are checked first, then the two summoner serials; a serial matching none
		/// of them is ignored.
		/// </summary>
		public void OnShowSkillMarking(int serial, int skillId)
		{
			var monster = _monsterHeaders.Find(x => x.Info.Serial == serial);
			if (monster == null)
			{
				if (_mySummonerGauge.Serial == serial)
				{
					_myMarkingSkillList.AddSkill(skillId);
					return;
				}
				if (_enemySummonerGauge.Serial == serial)
				{
					_enemyMarkingSkillList.AddSkill(skillId);
					return;
				}
			}
			else
				monster.OnAddMarkingSkill(skillId);
		}

		/// <summary>
		/// Mirrors OnShowSkillMarking with the same lookup order, removing instead of adding.
		/// </summary>
		public void OnHideSkillMarking(int serial, int skillId)
		{
			var monster = _monsterHeaders.Find(x => x.Info.Serial == serial);
			if (monster == null)
			{
				if (_mySummonerGauge.Serial == serial)
				{
					_myMarkingSkillList.RemoveSkill(skillId);
					return;
				}
				if (_enemySummonerGauge.Serial == serial)
				{
					_enemyMarkingSkillList.RemoveSkill(skillId);
					return;
				}
			}
			else
				monster.OnRemoveMarkingSkill(skillId);
		}

		public void OnSkillCoolTimeChange(int id, int coolTimes)
		{
			_skillContainer.OnSkillCoolTimeChange(id, coolTimes);
		}


		public void OnInputPress()
		{
			_outlineObj.SetActive(true);
		}

		public void OnInputRelease()
		{
			_outlineObj.SetActive(false);
		}

		public void OnStageEnd(global::Common.Types.TeamType wonTeam)
		{
		}

		/// <summary>
		/// Clears the turn visuals and picks a result prefab. Elite and OfficalEvent use the
		/// mission result, passed as Study or Event. Tutorial uses the mission result, with its
		/// flag true for selected mission ids below 2. Both return before the emotion widgets move.
		/// Other matches pick by match type: elixir matches use the stored teams, Study uses the
		/// mission result, and the rest use the standard result.
		/// </summary>
		public void OnStageResult(OnStageResultParam param)
		{
            OnPlayerSummonerDeltaMotion();
            _surrenderMessage.SetActive(false);
            foreach (var v in _damageFonts)
                v.OnReset();

			if (_mySummonerGauge != null) { _mySummonerGauge.OnStageEnd(); }
			if (_enemySummonerGauge != null) { _enemySummonerGauge.OnStageEnd(); }

			GameObject resultView;
			if (InGameModel.Instance.ArenaMissionType == ArenaMissionType.Elite || InGameModel.Instance.ArenaMissionType == ArenaMissionType.OfficalEvent)
			{
				resultView = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionResult"), _canvas.transform, false);
				var result = resultView.GetComponent<UI2.Mission.MissionResult>();
				var type = InGameModel.Instance.ArenaMissionType == ArenaMissionType.Elite ? global::Common.Types.ArenaMatchType.Study : global::Common.Types.ArenaMatchType.Event;
                result.OnSetData(param, false, type);
				result.ClickAction += _inGameManager.OnReturnLobby;
				return;
			}
            else if (InGameModel.Instance.ArenaMissionType == ArenaMissionType.Tutorial)
            {
                resultView = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionResult"), _canvas.transform, false);
                var result = resultView.GetComponent<UI2.Mission.MissionResult>();
                result.ClickAction += _inGameManager.OnReturnLobby;
                result.OnSetData(param, MyInfo.Instance.SelectedMissionId < 2, global::Common.Types.ArenaMatchType.Study);
                return;
            }
            else
            {
				var matchType = MyInfo.Instance.MatchType;

				if (matchType == global::Common.Types.ArenaMatchType.Elixir4 || matchType == global::Common.Types.ArenaMatchType.Elixir6 || matchType == global::Common.Types.ArenaMatchType.Elixir8)
				{
					resultView = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:ElixirMatchResult"), _canvas.transform, false);

					var result = resultView?.GetComponent<UI2.InGame.View.ElixirMatchResult>();
					result.ClickAction += _inGameManager.OnReturnLobby;
					result.OnSetData(param, _blueTeam, _redTeam);
				}
				else if (matchType == global::Common.Types.ArenaMatchType.Study)
				{
					resultView = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionResult"), _canvas.transform, false);
					var result = resultView.GetComponent<UI2.Mission.MissionResult>();
					result.OnSetData(param, false, matchType);
					result.ClickAction += _inGameManager.OnReturnLobby;
				}
				else
				{
					resultView = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/in_game:Result"), _canvas.transform, false);
                    var result = resultView?.GetComponent<UI2.InGame.View.Result>();
					result.ClickAction += _inGameManager.OnReturnLobby;
					result.OnSetData(param);

                    // Collects the elixir images that are currently active, in list order, and
                    // hands them to the result motion; it is skipped when no damage rate was
                    // achieved.
                    if(_achievedDamageRateLine != null && param.AchievedDamageRateCount != 0)
                    {
                        var elixirIcons = new List<UnityEngine.UI.Image>();
                        for(var i = 0; i < _achievedDamageRateLine.Elixirs.Count; i++)
                        {
                            if(_achievedDamageRateLine.Elixirs[i].gameObject.activeSelf)
                                elixirIcons.Add(_achievedDamageRateLine.Elixirs[i]);
                        }

                        result.GetComponent<ResultMotion>().ElixirMotionIcon = elixirIcons;
                    }
				}
			}

			// Emotion menu, buttons and bubbles are moved under the result view so they stay part
			// of its hierarchy; only the non-mission branches reach this.
			_emotionMenu.transform.SetParent(resultView.transform);
			_emotionOnButton.gameObject.transform.SetParent(resultView.transform);
			_emotionOffButton.gameObject.transform.SetParent(resultView.transform);
			_enemyEmotionBubble.transform.SetParent(resultView.transform);
			_myEmotionBubble.transform.SetParent(resultView.transform);
		}

		public void OnShowErrorMessage(string message)
		{
			_stateMessage.OnShowErrorMessage(message);
		}

		/// <summary>
		/// Emotions arriving while the player has them turned off are dropped; otherwise the icon
		/// prefab at the given path is instantiated and handed to that side's bubble.
		/// </summary>
		public void OnEmotionSpeech(bool isMyteam, string path)
		{
			if (!_isEmotionOn)
				return;

			int summonerId = isMyteam ? _blueTeam.SummonerId : _redTeam.SummonerId;

			GameObject icon = GameObject.Instantiate(BundleManager.Load<GameObject>(path));

			if (isMyteam)
			{
				_myEmotionBubble.OnSetIcon(icon);
			}
			else
			{
				_enemyEmotionBubble.OnSetIcon(icon);
			}
		}

		public void OnSpecialAttack(int serial, global::Common.Types.AttackType type)
		{
			var target = _monsterHeaders.Find(x => x.Info.Serial == serial);

			// The effect is cloned under the targeted header, so it follows that header.
			var obj = GameObject.Instantiate(_specialAttackObj, target.gameObject.transform, false);
			if (obj == null)
				return;
			obj.GetComponent<SpecialAttack>().OnSetAttack(type);
		}

		// 스킬 아이콘에서 롱터치시 처리하기 위함
		public void OnShowSkillTooltip(int id)
		{
			// The tooltip level comes from the icon in the skill list, and ids without an icon
			// show nothing.
			var target = _skillContainer.GetIcon(id);
			if (target != null)
				SkillTooltip.Instance.OnShowLevelInfo(id, target.Level);
		}

		// 몬스터 아이콘에서 롱터치시 처리하기 위함
		public void OnShowMonsterTooltip(int serial)
		{
			// The tooltip uses the header's stored Id and Level, so only serials with a header
			// show one.
			var target = _monsterHeaders.Find(x => x.Info.Serial == serial);
			if (target != null)
				MonsterTooltip.Instance.OnShowLevelInfo(target.Info.Id, target.Info.Level);
		}

		public void OnFailPickMonster(int serial, global::Common.Types.FailPickMonsterReason reason)
		{
			switch (reason)
			{
				// Only AlreadyShoted gives feedback, formatted with the header's current turn
				// value; other reasons show nothing.
				case global::Common.Types.FailPickMonsterReason.AlreadyShoted :
					var target = _monsterHeaders.Find(x => x.Info.Serial == serial);
					OnShowErrorMessage(string.Format(Localizing.Instance.InGame_FailPickMonster_AleadyShot.GetValue(), target.CurrentTurn));					
					break;
			}
		}

		public void OnMonsterRemoved(int serial)
		{
			// Only the damage font is removed; the monster header stays in its list.
			var target = _damageFonts.Find(d => d.Serial == serial);
			if (target != null)
			{
				_damageFonts.Remove(target);
				GameObject.Destroy(target.gameObject);
			}
		}


		/// <summary>
		/// Positions and shows the shot guide. A forced call clears the text, hides the image and
		/// pins the guide to a fixed anchored position. It also sets _isForceShotDragUI, so
		/// ordinary hides are ignored. A normal call does nothing unless DontDragMonsterController
		/// is active and places the message at the screen point of world (0, 0, z).
		/// </summary>
		public void OnShotMonsterPress(Vector3 handPos, Vector3 messagePos, bool isForceMessage)
		{
			string ment = Localizing.Instance.GetValue("MissionInfo.ShotGuideAfter");

			if (isForceMessage)
			{
				ment = string.Empty;
                _shotMessage.transform.Find("Image").gameObject.SetActive(false);
				_isForceShotDragUI = true;
				_shotMessage.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,-127f,0);
			}
			else
			{
				if (Controllers.DontDragMonsterController.Active == false)
					return;

				_shotMessage.transform.position = Camera.main.WorldToScreenPoint(new Vector3(0, 0, messagePos.z));
			}

			_shotMessage.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = ment;
			
			_shotMessage.SetActive(true);
			var shotHandMotion = _shotMessage.transform.Find("ShotHandMotion").gameObject;
			// The hand always follows the pressed position converted to screen space.
			shotHandMotion.transform.position = Camera.main.WorldToScreenPoint(handPos);
		}

		public void OnChangeShotDragUIAngle(float angle)
		{
			// Black team keeps the hand unmirrored; any other team rotates it 180 degrees around Y
			// before applying the drag angle on Z.
			_shotMessage.transform.Find("ShotHandMotion").transform.rotation = Quaternion.Euler(0, MyInfo.Instance.Team == global::Common.Types.TeamType.Black ? 0 : 180, angle);
		}

		public void OnHideMonsterPress(bool isForceHide)
		{
			// A forced guide stays up until a call passes isForceHide; that call also clears the
			// flag.
			if(_isForceShotDragUI && !isForceHide)
				return;

			_isForceShotDragUI = false;
			if (_shotMessage.activeSelf)
				_shotMessage.SetActive(false);
		}

		public void OnMissionResetLoading(bool isShow)
		{
			// Created on first use under the canvas and only toggled afterwards.
			if (_missionRestartLoading == null)
				_missionRestartLoading = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionRestartLoading"), _canvas.transform, false);

			_missionRestartLoading.SetActive(isShow);
		}


		public void OnMonsterAliveGainMp(bool isMyteam, int mpAmount)
		{
			if(isMyteam)
				_myDamageFont.OnAddMp(mpAmount);
			else
				_enemyDamageFont.OnAddMp(mpAmount);
		}

		public void OnMonsterAcceleration(int serial)
		{
			var damageFont = _damageFonts.Find(d => d.Serial == serial);
			// Looks up the monster's damage font by serial to show the speed-up effect.
			damageFont.OnShowSpeedUp();
		}

		public void OnArenaRecovering(bool ended)
		{
			// The panel stays visible until recovery reports that it has ended.
			_arenaRecoveringPanel.SetActive(!ended);
		}

		public void OnEnemySurrender()
		{
			_surrenderMessage.SetActive(true);
		}

        /// <summary>
        /// Shows combo text count on the monster's header: count 3 uses the third text. Counts
        /// below 1 or above the number of texts are ignored, as are unknown serials.
        /// </summary>
        public void OnShowComboCount(int count, int serial)
        {
            var monster = _monsterHeaders.Find(x => x.Info.Serial == serial);
            if (monster != null)
            {
                if (count < 1 || _combo.Count < count)
                    return;

                var comboText = _combo[count-1];
                comboText.SetActive(true);
                // SetParent keeps world space by default, so local position, scale and rotation
                // are reset afterwards to sit 40 units above the header at normal size.
                comboText.transform.SetParent(monster.gameObject.transform);
                comboText.transform.localPosition = new Vector3(0, 40, 0);
                comboText.transform.localScale = Vector3.one;
                comboText.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }

        }
    }
}
