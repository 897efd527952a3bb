/*
 * Popup for the daily VIP gift. It shows the gold, elixir and jewel amounts from static VIP info
 * and the days left until VIP expiry, and it requests the gift from the server. The Instance
 * getter builds the popup, binds its canvas to the main camera and runs OnInit, which registers
 * for events and wires the buttons. OnShow then activates it. The server reply arrives in
 * OnReceiveVipGift, which plays reward effects and disables OK. OnClose destroys the object;
 * Unity's overloaded null check then treats _instance as null, so the next access builds a new
 * popup.
 */
using UnityEngine;
using Events;
using Net.WWW;
using UnityEngine.UI;

using UI2.Lobby;
using Common.StaticData.MetaSystem;
using System;
using Common.StaticInfo;
using DynamicInfo;

using Effect;
using Net.WWW.Model;


public class FixedChargePopup : PopupController {

	private static FixedChargePopup _instance;
	public static FixedChargePopup Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject ob = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/common:FixedChargePopup"));
				Canvas canvas = ob.GetComponent<Canvas> ();
				canvas.worldCamera = Camera.main;
				_instance = ob.GetComponent<FixedChargePopup>();
				_instance.OnInit ();
			}

			return _instance;
		}
	}

	[SerializeField]
	private Button _closeButton;
	[SerializeField]
	private Button _okButton;

	[SerializeField]
	private Text _leftDays;

	[SerializeField]
	private GameObject _elixirGridItem;
	[SerializeField]
	private GameObject _goldGridItem;
	[SerializeField]
	private GameObject _jewelGridItem;


	private void OnInit() {
		EventSystem.Instance.Register(this);

		VipInfo.VipInfoData info = StaticInfoManager.Instance.GetVipInfo().Vip;
		// Items are activated only for positive gifts; items for zero gifts keep their prefab's
		// active state.
		if (info.GiftGold > 0) {
			_goldGridItem.transform.Find ("Count").GetComponent<Text>().text = info.GiftGold.ToString();
			_goldGridItem.SetActive (true);
		}
		if (info.GiftElixir > 0) {
			_elixirGridItem.transform.Find ("Count").GetComponent<Text>().text = info.GiftElixir.ToString();
			_elixirGridItem.SetActive(true);
		}
		if (info.GiftJewel > 0) {
			_jewelGridItem.transform.Find ("Count").GetComponent<Text>().text = info.GiftJewel.ToString();
			_jewelGridItem.SetActive(true);
		}


		_closeButton.onClick.AddListener(OnClose);
		_okButton.onClick.AddListener(OnOk);
	}

	/// <summary>
	/// The Background image colour changes with interactable, so a gray button reads as
	/// unavailable.
	/// </summary>
	private void EnableOkButton()
	{
		_okButton.interactable = true;
		_okButton.transform.Find("Background").GetComponent<Image>().color = UIButton.GetUIButtonColor(UIButton.ColorType.Blue);
	}

	private void DisableOkButton()
	{
		_okButton.interactable = false;
		_okButton.transform.Find("Background").GetComponent<Image>().color = UIButton.GetUIButtonColor(UIButton.ColorType.Gray);
	}

	public void OnDestroy() {
		EventSystem.Instance.Unregister(this);
	}


	private void OnClose() {
		GameObject.Destroy(gameObject);
		GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
	}

	public void OnShow() {
		gameObject.SetActive(true);
		GameManager.Instance.BackButtonController.OnAddBack(OnClose);

		// Both dates are truncated to midnight before subtracting, so an expiry on the next
		// calendar day gives 1. An expiry already past clamps to 0.
		var diffTime = LobbyModel.Instance.DynamicInfo.vipExpire.Date - DateTime.UtcNow.Date;
		var diffDays = Math.Max(0, (int)diffTime.TotalDays);
		_leftDays.text = string.Format(Localizing.Instance.GetValue("UI.Lobby.DailyGive.RemainDay"), diffDays);

		RefreshOkButtonState();
	}

	public void RefreshOkButtonState() {
		// OK is disabled only when the daily reset has not yet happened in the player's timezone
		// and paidVip is set; otherwise it is enabled.
		if(!LobbyModel.Instance.dailyRewardInfoModel.IsResetDaily(MyInfo.Instance.Playerinfo.Timezone)&&
			LobbyModel.Instance.dailyRewardInfoModel.paidVip) {
				DisableOkButton ();
		}else {
			EnableOkButton ();
		}
	}

	public void OnOk() {
		// Only sends the request; the button stays as it was until OnReceiveVipGift disables it.
		WebClient.Instance.Request("/player/{0}/vip/gift", MessageData.Data(), MyInfo.Instance.Pid);
	}

	[Event(EventAttributeType.OnReceiveVipGift)]
	public void OnReceiveVipGift(GenericEventParamType<VipGiftModel> param) {
		VipInfo.VipInfoData info = StaticInfoManager.Instance.GetVipInfo().Vip;

		// Effects follow the static gift amounts rather than the received model: one sound and one
		// burst at a fixed offset for each positive currency.
		if (info.GiftGold > 0) {
			EffectManager.Instance.PlayUISound (StaticInfoManager.Instance.SoundInfo.BuyGoldSfxPath);
			GetRewardMotion.Instance.Show (new Vector3 (100, 100, 0), GetRewardMotion.Type.Gold, 0.5f, 10 , true);
		}
		if (info.GiftJewel > 0) {
			EffectManager.Instance.PlayUISound (StaticInfoManager.Instance.SoundInfo.BuyJemSfxPath);
			GetRewardMotion.Instance.Show (new Vector3 (0, 0, 0), GetRewardMotion.Type.Jewel, 0.5f, 10 , true);
		}
		if (info.GiftElixir > 0) {
			EffectManager.Instance.PlayUISound (StaticInfoManager.Instance.SoundInfo.BuyElixirSfxPath);
			GetRewardMotion.Instance.Show (new Vector3 (-100, 100, 0), GetRewardMotion.Type.Elixir, 0.5f, 10 , true);
		}

		DisableOkButton();
	}
}
