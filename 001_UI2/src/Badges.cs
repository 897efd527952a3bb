/*
 * Keeps the lobby's badges for deck, craft, shop, ads, the elixir-match event and the option
 * button in step with game events. It registers with the event system on Awake and unregisters on
 * destroy. Each attribute-tagged handler recomputes one or more badges from the event's data or
 * from LobbyModel. The current bottom-menu scene, the ad reset time and the rewardable ad count
 * persist between events, so a menu change can re-evaluate the ad and event badges without new
 * server data.
 */
using Net.WWW.Model;
using System.Collections.Generic;
using System;
using UI2.Lobby.Common;
using UI2.Lobby.Shop;
using UnityEngine;

public class Badges : MonoBehaviour {
	[SerializeField] private GameObject _deckBadge = null;
	[SerializeField] private GameObject _craftBadge = null;
	[SerializeField] private GameObject _shopBadge = null;
	[SerializeField] private GameObject _adBadge = null;
	[SerializeField] private GameObject _elixierMatchEventBadge = null;
	[SerializeField] private GameObject _optionButtonBadge = null;

	/// <summary>
	/// Starts as Invalid, so the first OnChangeMenu never matches it and always runs through.
	/// </summary>
	private BottomMenu.SceneName _currentSceneName = BottomMenu.SceneName.Invalid;
	private DateTime _adResetTime = default(DateTime);
	private int _adCount = 0;

	void Awake() {
		Events.EventSystem.Instance.Register(this);
	}

	public void OnDestroy() {
		Events.EventSystem.Instance.Unregister(this);
	}

	/// <summary>
	/// Hidden whenever MysticOrbLevel is zero or less; otherwise it shows if any ad reward remains
	/// or the reset time has passed, and either condition alone is enough.
	/// </summary>
	private void OnSetAdBadge() {
		if (UI2.Lobby.LobbyModel.Instance.MysticOrbLevel <= 0) {
			_adBadge.SetActive(false);
			return;
		}
		
		_adBadge.SetActive(_adCount > 0);
		if (System.DateTime.UtcNow >= _adResetTime) {
			_adBadge.SetActive(true);
		}
	}

	private void OnSetDeckBadge(bool isShow) {
		if (_deckBadge != null) {
			_deckBadge.SetActive(isShow);
		}
	}

	private void OnSetShopBadge(bool isShow) {
		if (_shopBadge != null) {
			_shopBadge.SetActive(isShow);
		}
	}

	/// <summary>
	/// Hidden while the ElixirMatch menu is open or no weekly league is known; otherwise it turns
	/// on when UTC now falls in [start, end), and outside that window it is left as it was.
	/// </summary>
	private void OnSetElixierMatchBadge() {
		if (_currentSceneName == BottomMenu.SceneName.ElixirMatch || UI2.Lobby.LobbyModel.Instance.WeeklyLeague == null) {
			if (_elixierMatchEventBadge != null) {
				_elixierMatchEventBadge.SetActive(false);
			}
		}
		else {
			var start = UI2.Lobby.LobbyModel.Instance.WeeklyLeague.start;
			var end = UI2.Lobby.LobbyModel.Instance.WeeklyLeague.end;
			var now = DateTime.UtcNow;

			if (start <= now && end > now) {
				_elixierMatchEventBadge.SetActive(true);
			}
		}
	}

	[Events.Event(Events.EventAttributeType.OnStatusAds)]
	public void OnStatusAds(Events.OnStatusAdsParam param) {
		if (param.Result.ErrorCode == Types.LobbyErrors.Success) {
			DateTime dtmLastReceive = param.Result.LastReceive;
			// The reset time is the last receive time plus the refill interval, in seconds, of one
			// fixed ads reward entry; e.g. last receive 12:00 with interval 3600 gives 13:00.
			_adResetTime = dtmLastReceive.AddSeconds(Common.StaticInfo.StaticInfoManager.Instance.AdsRewardInfos[(int)Types.AdsRewardType.AdColony1].RefillInterval);
			_adCount = AdsHelper.CalculateRewardableCount(dtmLastReceive);
			OnSetAdBadge();
		}
	}

	[Events.Event(Events.EventAttributeType.OnGetNewCard)]
	public void OnGetNewCard(Events.EventParamType param) {
		OnSetDeckBadge(true);
	}

	[Events.Event(Events.EventAttributeType.OnRewardAds)]
	public void OnRewardAds(Events.OnRewardAdsParam param) {
		if (param.Result.ErrorCode == Types.LobbyErrors.Success) {
			DateTime dtmLastReceive = param.Result.LastReceive;
			_adResetTime = dtmLastReceive.AddSeconds(Common.StaticInfo.StaticInfoManager.Instance.AdsRewardInfos[(int)Types.AdsRewardType.AdColony1].RefillInterval);
			_adCount = AdsHelper.CalculateRewardableCount(dtmLastReceive);
			OnSetAdBadge();
		}
	}

	[Events.Event(Events.EventAttributeType.OnInitPlayerInfo)]
	public void OnInitPlayerInfo(Events.OnInitPlayerInfoParam param) {
		// The league is stored in LobbyModel first because OnSetElixierMatchBadge reads it from
		// there.
		UI2.Lobby.LobbyModel.Instance.WeeklyLeague = param.LoginInfo.WeeklyLeague;
		OnSetElixierMatchBadge();

		var key = (Social.Linker.LinkType.GooglePlay).ToString();
		var resultValue = false;
		if (param.LoginInfo.CompletedMissions != null)
		{
			resultValue = param.LoginInfo.CompletedMissions.ContainsKey(3);
		}

		// Shown only when PlayerPrefs has no entry under the link type's name and the completed
		// missions contain key 3; a null mission map keeps it hidden.
		OnShowOptionButtonBadge(!Utility.SingletonMonoBehaviour<Utility.PlayerPrefsManager>.Instance.Contains(key) && resultValue);
	}

	[Events.Event(Events.EventAttributeType.OnChangeMenu)]
	public void OnChangeMenu(Events.OnChangeMenuParam param) {
		// Re-selecting the current menu changes nothing.
		if (param.SceneName == _currentSceneName) {
			return;
		}

		// This compares against the previous scene before it is overwritten below, so the deck
		// badge clears when the player leaves Deck, not on entering it.
		if (_currentSceneName == BottomMenu.SceneName.Deck) {
			OnSetDeckBadge(false);
		}

		if (param.SceneName == BottomMenu.SceneName.Shop) {
			OnSetShopBadge(false);
		}

		_currentSceneName = param.SceneName;
		OnSetAdBadge();
		OnSetElixierMatchBadge();
	}

	[Events.Event(Events.EventAttributeType.OnShopInfo)]
	public void OnShopCashInfo(Events.OnShopInfoParam param) {
		var list = param.Result.List;
		int count = list == null ? 0 : list.FindAll(x => x.TabType == Common.Types.ShopTabType.Jewel).Count;
		// The badge shows when the helper counts more than zero active event elements from the
		// list and histories.
		OnSetShopBadge(UI2.Lobby.Shop.Helper.GetActiveEventElements(list, param.Result.Histories, true) > 0);
	}

	[Events.Event(Events.EventAttributeType.OnChangeBattery)]
	public void OnChangeBattery(Events.EventParamType param) {
		if (UI2.Lobby.LobbyModel.Instance.EmptyCube != null) {
			// Craft needs both battery and empty cube counts above zero; each handler null-checks
			// the model field its own event did not change, so the badge is evaluated only once
			// both exist.
			_craftBadge.gameObject.SetActive(UI2.Lobby.LobbyModel.Instance.Battery.count > 0 && UI2.Lobby.LobbyModel.Instance.EmptyCube.count > 0);
		}
	}

	[Events.Event(Events.EventAttributeType.OnChangeEmptyCube)]
	public void OnChangeEmptyCube(Events.EventParamType param) {
		if (UI2.Lobby.LobbyModel.Instance.Battery != null) {
			_craftBadge.gameObject.SetActive(UI2.Lobby.LobbyModel.Instance.Battery.count > 0 && UI2.Lobby.LobbyModel.Instance.EmptyCube.count > 0);
		}
	}

	[Events.Event(Events.EventAttributeType.OnLinkSocial)]
	public void OnLinkSocial(Events.EventParamType param) {
		_optionButtonBadge.gameObject.SetActive(false);
	}

	private void OnShowOptionButtonBadge(bool isShow) {
		_optionButtonBadge.gameObject.SetActive(isShow);
	}
}
