/*
 * Shows the player's gold, elixir and gem counts, account level and experience progress, and sends
 * each currency's button to the matching shop tab. Start wires the three buttons once.
 * OnSetTopInfo reads LobbyModel, the static currency limits and the account level table fresh on
 * each call, so the display is only as current as its last call.
 */
using Common.StaticInfo;
using UI2.Lobby;
using UI2.Lobby.Common;
using Events;
using UI2.Lobby.Common;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class TopInfo : MonoBehaviour
{
	[SerializeField]
	private Text _goldField;
	[SerializeField]
	private Text _gemField;
	[SerializeField]
	private Text _elixirField;
	[SerializeField]
	private Text _levelField;
	[SerializeField]
	private Text _maxExpField;
	[SerializeField]
	private Text _expField;
	[SerializeField]
	private Image _levelProgressBar;
	private int needlevelUpExp;
	/// <summary>
	/// Used for a currency's text once the amount reaches its cap.
	/// </summary>
	private Color32 redColor = new Color32(byte.MaxValue, 0, 0, byte.MaxValue);

	private void Start()
	{
		// Each currency text's parent needs a child named "Button"; otherwise Find returns null
		// and GetComponent throws. Shop sub-index 0 is gold, 1 is elixir and 2 is gems.
		_goldField.gameObject.transform.parent.gameObject.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
		{
			GotoShop(0);
		});
		_elixirField.gameObject.transform.parent.gameObject.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
		{
			GotoShop(1);
		});
		_gemField.gameObject.transform.parent.gameObject.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate
		{
			GotoShop(2);
		});
	}

	public void OnSetTopInfo()
	{
		int jewel = LobbyModel.Instance.NumericPlayerInfo.Jewel;
		int gold = LobbyModel.Instance.NumericPlayerInfo.Gold;
		int elixir = LobbyModel.Instance.NumericPlayerInfo.Elixir;
		// The text is white below the cap and red at or above it; for example, with MaxJewel 500
		// and 500 gems, the text turns red.
		_gemField.color = ((jewel < Common.StaticInfo.StaticInfoManager.Instance.GameLogicInfo.Limits.MaxJewel) ? new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue) : redColor);
		_goldField.color = ((gold < Common.StaticInfo.StaticInfoManager.Instance.GameLogicInfo.Limits.MaxGold) ? new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue) : redColor);
		_elixirField.color = ((elixir < Common.StaticInfo.StaticInfoManager.Instance.GameLogicInfo.Limits.MaxElixir) ? new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue) : redColor);
		_goldField.text = gold.ToString();
		_elixirField.text = elixir.ToString();
		_gemField.text = jewel.ToString();
		int level = LobbyModel.Instance.NumericPlayerInfo.Level;
		int nextLevel = level + 1;
		// A missing row for level + 1 means the player is at the top level, so the bar is shown
		// full.
		if (!Common.StaticInfo.StaticInfoManager.Instance.GameLogicInfo.AccountLevelTable.Exists((Common.StaticData.GameLogicInfo.AccountLevelTableInfo x) => x.Level == nextLevel))
		{
			_expField.text = Localizing.Instance.GetValue("UI.AccountLevel.Max");
			_levelProgressBar.fillAmount = 1f;
		}
		else
		{
			needlevelUpExp = Common.StaticInfo.StaticInfoManager.Instance.GameLogicInfo.AccountLevelTable.Find((Common.StaticData.GameLogicInfo.AccountLevelTableInfo x) => x.Level == nextLevel).Exp;
			// The next level's Exp is the threshold, so 150 exp against a 300 threshold fills the
			// bar to 0.5.
			_levelProgressBar.fillAmount = (float)LobbyModel.Instance.NumericPlayerInfo.Exp / (float)needlevelUpExp;
			_expField.text = LobbyModel.Instance.NumericPlayerInfo.Exp.ToString();
			_maxExpField.text = "/" + needlevelUpExp;
		}
		_levelField.text = LobbyModel.Instance.NumericPlayerInfo.Level.ToString();
	}

	/// <summary>
	/// The shop opens through a broadcast OnMoveMenu event rather than a direct reference.
	/// </summary>
	private void GotoShop(int subIndex = 0)
	{
		SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnMoveMenu, new OnMoveMenuParam(BottomMenu.SceneName.Shop, subIndex));
	}
}
