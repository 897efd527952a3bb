/*
 * Shows an account level tooltip when its button is pressed. The button is hidden while the tip is
 * up and shown again when TipMessage raises OnHide. The text comes from the next level's rows in
 * the static tables, or is a max-level message when no such row exists.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;
using Common.StaticInfo;
using Common.StaticData;
using UI2.Common;
using UI2.Lobby;

public class PlayerLevelTip : MonoBehaviour
{
    [SerializeField]
    private TipMessage _tipMessage;
    [SerializeField]
    private Button _button;

    void Start()
    {
        _button.onClick.AddListener(() => OnShow());
        _tipMessage.OnHide.AddListener(() => OnHide());
    }

    /// <summary>
    /// The next level counts only if AccountLevelTable has a row for it; at the top level Exists
    /// fails and the max message is shown.
    /// </summary>
    public void OnShow()
    {
        int currentLevel = LobbyModel.Instance.NumericPlayerInfo.Level;
        int nextLevel = currentLevel + 1;

        string message = string.Empty;

        if (StaticInfoManager.Instance.GameLogicInfo.AccountLevelTable.Exists(x => x.Level == nextLevel))
        {
            // Holds the next level's Exp threshold; remaining exp is that minus the player's Exp,
            // e.g. 1200 minus 950 gives 250.
            int currentLevelExp = StaticInfoManager.Instance.GameLogicInfo.AccountLevelTable.Find(x => x.Level == nextLevel).Exp;
            int nextLevelHp = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType((int)StaticValues.StaticActors.SUMMONER, nextLevel)).Hp;
            int exp = currentLevelExp - LobbyModel.Instance.NumericPlayerInfo.Exp;
            float nextLevelAttack=  StaticInfoManager.Instance.SummonerActionParamTable.Get(new IntegerKeyType(1, nextLevel)).Damage;
            
            string format = Localizing.Instance.GetValue("UI.Tooltip.AccountLevel");
            // Format arguments: {0} remaining exp, {1} next-level damage, {2} next-level HP.
            message = string.Format(format, exp, nextLevelAttack, nextLevelHp);
        }
        else
        {
            message = Localizing.Instance.GetValue("UI.Tooltip.AccountLevel.Max");
        }

        _tipMessage.OnShow(message);
        _button.gameObject.SetActive(false);
    }

    private void OnHide()
    {
        _button.gameObject.SetActive(true);
    }
}
