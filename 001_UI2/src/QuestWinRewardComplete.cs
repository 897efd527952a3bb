/*
 * Shows progress for the periodic win-ELO-match mission: stars for wins so far, a reward button
 * once the repeat count is reached, and after completion a countdown to the next refresh.
 * OnInitPlayerInfo picks the mission from login data and OnUpdatePeriodicMission replaces it; each
 * chooses between an immediate gauge redraw and the delayed star animation. Update re-runs
 * OnSetData once per UTC second. That call either shows the countdown and asks LobbyHandler for a
 * refresh when it ends, or redraws the stacked-count badge. Claiming goes through LobbyHandler,
 * and the reward event plays the sound and fly-out effects.
 */
using DG.Tweening;
using Net.WWW.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Effect;
using Common.StaticInfo;
using Events;
using Common.StaticData.Mission;
using UI2.Lobby.Shop;

public class QuestWinRewardComplete : MonoBehaviour {
	[SerializeField]
	private Text _titleField = null;
	[SerializeField]
	private Text _timerField = null;
	[SerializeField]
	private GameObject _complete = null;
	[SerializeField]
	private GameObject _starParent = null;
	[SerializeField]
	private List<GameObject> _stars = null;
	[SerializeField]
	private Button _receiveReward = null;
	[SerializeField]
	private GameObject _stackImage = null;
	[SerializeField]
	private Text _rewardElixirText = null;
	[SerializeField]
	private Text _rewardGoldText = null;
	[SerializeField]
	private GameObject _badge = null;
	[SerializeField]
	private Text _badgeText = null;
	[SerializeField]
	private GameObject _fullMark = null;

	/// <summary>
	/// Last UTC time seen by Update; it is compared by second so OnSetData runs about once a
	/// second.
	/// </summary>
	private DateTime _nowTime = default(DateTime);
	/// <summary>
	/// True when the mission has neither completed nor remaining counts, the state that shows the
	/// countdown instead of stars.
	/// </summary>
	private bool _isComplete = false;
	private int _stackCount = 0;

	private LobbyHandler _lobbyHandler = null;
	private PeriodicMissionModel _model = null;
	/// <summary>
	/// Stops OnSetData from requesting a refresh more than once per expiry; cleared when the
	/// updated mission arrives.
	/// </summary>
	private bool _isRequestUpdateMission = false;
	/// <summary>
	/// Copies of _stackImage, built once on the first ShowStack call.
	/// </summary>
	private List<GameObject> _stackImages = null;

	public OnResetEvent OnReset = new OnResetEvent();

	public class OnResetEvent : UnityEngine.Events.UnityEvent {
	}

	private void Awake() {
		var button = GetComponent<Button>();
		if (button != null) {
			button.onClick.AddListener(OnShowTooltip);
		}

		_lobbyHandler = FindObjectOfType<LobbyHandler>();

		EventSystem.Instance.Register(this);
		_receiveReward.onClick.AddListener(OnReceiveReward);
		_badge.SetActive(false);
		_stackImage.SetActive(false);
		OnShowRewardButton(false);
	}

	public void OnDestroy() {
		EventSystem.Instance.Unregister(this);
	}

	/// <summary>
	/// When _isComplete is set, the complete view replaces the stars; otherwise star i is active
	/// when i &lt; count, so count 2 lights stars 0 and 1.
	/// </summary>
	public void OnSetGauge(int count, int maxCount) {
		_starParent.SetActive(!_isComplete);
		if (_isComplete) {
			OnComplete();
			return;
		}

		_titleField.text = Localizing.Instance.GetValue("UI.QuestInfo.BattleWindow.Title");
		_complete.SetActive(false);
		OnShowRewardButton(false);
		if (_stars != null) {
			for (int i = 0; i < _stars.Count; ++i) {
				_stars[i].SetActive(i < count);
			}
		}
	}

	/// <summary>
	/// Animates one new star: the row first shows count-1 stars while the fly-in targets star
	/// count-1, and after 2.8 seconds the full count is lit.
	/// </summary>
	public void OnSetGaugeMotion(int count, int maxCount) {
		// This is only compared with 1 below, so the completion branch runs when count equals
		// maxCount, e.g. 3 of 3 gives 1.
		float fillAmount = 0f;
		if (count != 0) {
			fillAmount = (float)count / (float)maxCount;
		} else {
			fillAmount = 1f;
		}

		if (_stars != null && count != 0) {
			for (int i = 0; i < _stars.Count; ++i) {
				_stars[i].SetActive(i < count - 1);
			}
		}

		GetRewardMotion.Instance.OnShowStar(_stars[count - 1].gameObject.transform.position);

		var seq = DOTween.Sequence();
		seq.SetDelay(2.8f);
		seq.OnComplete(() => {
			if (_stars != null) {
				for (int i = 0; i < _stars.Count; ++i) {
					_stars[i].SetActive(i < count);
				}
			}

			if (fillAmount == 1f) {
				if (_isComplete) {
					OnComplete();
				} else if (_model.completeCount == StaticInfoManager.Instance.PeriodicMissionInfos[_model.id].RepeatCount) {
					OnShowRewardButton(true);
				}
			}
		});
	}

	public void OnCompletMotion() {
		var seq = DOTween.Sequence();
		// Snaps to 90% scale, holds 0.1 seconds, then bounces back to full size over 0.15 seconds.
		seq.Append(transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0));
		seq.AppendInterval(0.1f);
		seq.Append(transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutBounce));
	}

	public void OnComplete() {
		_titleField.text = Localizing.Instance.GetValue("UI.Lobby.QuestInfo.CompleteBattle");

		_starParent.SetActive(false);
		_complete.SetActive(true);
		_badge.SetActive(false);
		OnShowRewardButton(false);

		OnSetData();
	}

	/// <summary>
	/// Returns early when no mission is known or the interval is 0, which also keeps ShowStack from
	/// dividing by a zero interval.
	/// </summary>
	void OnSetData() {
		if (_model == null) {
			return;
		}

		var data = StaticInfoManager.Instance.PeriodicMissionInfos[_model.id];
		if (data.Interval == 0) {
			return;
		}
		// Time left until lastReceive plus Interval seconds; e.g. received 10:00 with interval
		// 3600 at 10:45 leaves 00:15:00.
		var span = _model.lastReceive.AddSeconds(data.Interval) - _nowTime;
		if (_isComplete) {
			// Once the countdown runs out, a single refresh request goes out; the flag blocks
			// later ticks until OnUpdatePeriodicMission clears it.
			if (span.TotalSeconds <= 0 && _isRequestUpdateMission == false) {
				_lobbyHandler.RefreshPeriodicMission(_model.id);
				_isRequestUpdateMission = true;
			}

			_stackImage.SetActive(false);
			_starParent.SetActive(false);
			_complete.SetActive(true);
			_timerField.text = span.ToString("hh\':\'mm\':\'ss");
			OnShowRewardButton(false);
		} else {
			ShowStack();
		}
	}

	void Update() {
		// Comparing only the Second field triggers a refresh on each change of the clock second.
		if (_nowTime.Second != System.DateTime.UtcNow.Second) {
			_nowTime = System.DateTime.UtcNow;
			OnSetData();
		}
	}

	[Event(EventAttributeType.OnInitPlayerInfo)]
	public void OnInitPlayerInfo(OnInitPlayerInfoParam param) {
		var success = true;
		int count = 0;
		int maxCount = 0;
		// The animation is used only when returning to the lobby and the stored previous mission
		// had a lower completeCount.
		var noMotion = !(UI2.Lobby.LobbyModel.Instance.IsReturnLobby);
		bool hasMotion = false;
		bool hasCompleteGage = false;
		_isComplete = false;
		var missions = param.LoginInfo.PeriodicMissions;
		// Only the first WinELOMatch mission is used; if there is none, _model keeps its old value
		// and count and maxCount stay 0.
		for (int i = 0; i < missions.Count; ++i) {
			var model = missions[i];
			var data = StaticInfoManager.Instance.PeriodicMissionInfos[model.id];
			if (data.Type == Common.Types.PeriodMissionType.WinELOMatch) {
				_isComplete = (model.completeCount == 0 && model.remainCount == 0);
				maxCount = data.RepeatCount;
				count = model.completeCount;
				if (model.completeCount == data.RepeatCount) {
					hasCompleteGage = true;
				}
				var prevPeriodicMission = UI2.Lobby.LobbyModel.Instance.PrevPeriodicMissions.Find(e => e.id == model.id);
				if (prevPeriodicMission != null && count != 0) {
					hasMotion = prevPeriodicMission.completeCount < model.completeCount;	
				}
				_model = model;
				break;
			}
		}

		_titleField.text = Localizing.Instance.GetValue("UI.QuestInfo.BattleWindow.Title");
		if (noMotion == true || hasMotion == false) {
			OnSetGauge(count, maxCount);

			// success is always true, so the button shows exactly when completeCount equals
			// RepeatCount.
			OnShowRewardButton(hasCompleteGage == success);
		} else {
			OnSetGaugeMotion(count, maxCount);
			OnShowRewardButton(false);
		}
	}

	private void OnShowRewardButton(bool isShow) {
		_receiveReward.gameObject.SetActive(isShow);
		// Stars hide while the reward button shows or the mission is complete.
		_starParent.SetActive(!isShow && !_isComplete);
	}

	[Event(EventAttributeType.OnUpdatePeriodicMission)]
	public void OnUpdatePeriodicMission(OnUpdatePeriodicMissionParam param) {
		if (_model == null || param.PeriodicMission == null || param.PeriodicMission.id != _model.id) {
			return;
		}

		var data = StaticInfoManager.Instance.PeriodicMissionInfos[param.PeriodicMission.id];
		_isComplete = (param.PeriodicMission.completeCount == 0 && param.PeriodicMission.remainCount == 0);

		var maxCount = data.RepeatCount;
		var count = param.PeriodicMission.completeCount;
		var hasMotion = false;
		if (_model != null) {
			hasMotion = _model.completeCount != count;
		}
		_model = param.PeriodicMission;
		// Motion plays only when completeCount differs from the stored model and is not 0; a reset
		// to 0 redraws at once.
		if (hasMotion == false || count == 0) {
			OnSetGauge(count, maxCount);
		} else if (count != 0) {
			OnSetGaugeMotion(count, maxCount);
		}
		// The button shows for any completeCount at or above RepeatCount, and the refresh guard is
		// reset so a later expiry can request again.
		OnShowRewardButton(_model.completeCount >= data.RepeatCount);

		_isRequestUpdateMission = false;
	}

	[Event(EventAttributeType.OnRewardPeriodicMission)]
	public void OnUpdatePeriodicMission(OnRewardPeriodicMissionParam param) {
		// Reacts only to rewards for the tracked mission: it plays the reward sound, sends elixir
		// and gold effects from the claim button and pulses this panel.
		if (_model == null || param.Id != _model.id) {
			return;
		}

		EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.BattleQuestRewardSfxPath);
		
		GetRewardMotion.Instance.Show(_receiveReward.transform.position, GetRewardMotion.Type.Elixir, 0.7f, 15, false);
		GetRewardMotion.Instance.Show(_receiveReward.transform.position, GetRewardMotion.Type.Gold, 0.7f, 15, false);

		OnCompletMotion();
	}

	[Event(EventAttributeType.OnChangeArenaPoint)]
	public void OnChangeArenaPoint(OnChangeArenaPointParam param) {
		
		// The whole panel hides while ArenaPoint is 0, and the reward texts are filled only for a
		// non-zero MysticOrbLevel.
		gameObject.SetActive(param.ArenaPoint != 0);
		
		if (_rewardElixirText != null && param.MysticOrbLevel != 0) {
			var elixir = StaticInfoManager.Instance.GetCompleteEloMatchRewards(param.MysticOrbLevel).Elixir;
			var gold = StaticInfoManager.Instance.GetCompleteEloMatchRewards(param.MysticOrbLevel).Gold;

			_rewardElixirText.text = elixir.ToString();
			_rewardGoldText.text = gold.ToString();
		}
	}

	private void OnShowTooltip() {
		var popup = Instantiate(BundleManager.Load<GameObject>("ui2/common:QuestWinInfoPopup"));
	}

	private void OnReceiveReward() {
		// The button hides at once; the effects wait for the reward event.
		_lobbyHandler.RewardPeriodicMission(_model.id);
		OnShowRewardButton(false);
	}

	void ShowStack() {
		// The count is remain plus complete, plus RepeatCount for each full Interval since
		// lastReceive, capped at AccumulateCount only when at least one interval passed. For
		// example, remain 0, complete 1, interval 3600, 7300 s elapsed, repeat 3 and cap 9 give 1
		// + 2*3 = 7.
		int count = _model.remainCount + _model.completeCount;
		var info = StaticInfoManager.Instance.PeriodicMissionInfos[_model.id];
		var sec = (int)(System.DateTime.UtcNow - _model.lastReceive).TotalSeconds;
		if (sec >= info.Interval) {
			count += sec / info.Interval * info.RepeatCount;
			count = Math.Min(count, info.AccumulateCount);
		}

		// The full mark shows only when the count equals AccumulateCount exactly.
		_fullMark.SetActive(count == info.AccumulateCount);

		_badge.SetActive(count > 0);
		_badgeText.text = count.ToString();

		if (_stackImages == null) {
			_stackImages = new List<GameObject>();

			// AccumulateCount - 1 copies are made and each is moved to first sibling; the first
			// copy's offsets are reduced by 1/Count of themselves, and later steps read the
			// preceding copy's offsets and subtract 3 units.
			for (int i = 0; i < info.AccumulateCount - 1; ++i) {
				var newStack = Instantiate(_stackImage.gameObject, transform);
				_stackImages.Add(newStack);
			}

			for (int i = 0; i < _stackImages.Count; ++i) {
				var stackImage = _stackImages[i];
				stackImage.transform.SetAsFirstSibling();
				stackImage.SetActive(true);
				var rect = stackImage.GetComponent<RectTransform>();
				var offsetMin = rect.offsetMin;
				var offsetMax = rect.offsetMax;
				if (i == 0) {
					offsetMin -= (offsetMin / (_stackImages.Count - i));
					offsetMax -= (offsetMax / (_stackImages.Count - i));
				} else {
					rect = _stackImages[i - 1].GetComponent<RectTransform>();
					offsetMin = rect.offsetMin;
					offsetMax = rect.offsetMax;
					offsetMin -= new Vector2(3, 3);
					offsetMax -= new Vector2(3, 3);
				}
				rect.offsetMin = offsetMin;
				rect.offsetMax = offsetMax;
			}
		}

		// count - 1 copies show, so count 1 shows none and count 3 shows two.
		for (int i = 0; i < _stackImages.Count; ++i) {
			_stackImages[i].SetActive(i < count - 1);
		}
	}
}
