/*
 * Shows a player's nickname, country flag and arena point in UI text and image fields, either for
 * the local player from the lobby model or for another player from passed values. The flag, point,
 * profile and rename references are optional and are skipped when unassigned, but the nickname
 * text must be assigned. The rename button appears only when the nickname starts with "Summoner".
 */
using Common.StaticInfo;
using DynamicInfo;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class PlayerInfo : MonoBehaviour
{
    [SerializeField]
    private Text _nickNameField;
    [SerializeField]
    private Text _arenaPointField;
    [SerializeField]
    private Image _flag;
    [SerializeField]
    private UIButton _profileButton;
    [SerializeField]
    private UIButton _renameButton;

    public void OnMyInfo(bool isUseProfileButton = false)
    {

        var key = "FlagAtlas_" + LobbyModel.Instance.PlayerInfo.Country;

        if (_flag != null)
        {
            _flag.sprite = LoadAllSprite.Instance.GetFlagAtlas(key);
        }

        if (_arenaPointField != null)
        {
            _arenaPointField.text = LobbyModel.Instance.ArenaPoint.ToString();
        }

        if (isUseProfileButton)
        {
            OnUseButton();
        }

        if (_renameButton != null)
        {
            _renameButton.gameObject.SetActive(MyInfo.Instance.Playerinfo.Nickname.StartsWith("Summoner"));
            _renameButton.onClick.AddListener(() => UI2.Common.RenameMessgeBox.Instance.OnShow());
        }

        // Runs last, so the rename button's visibility follows the lobby model's nickname and
        // replaces the value set above from MyInfo.
        OnResetNickName(LobbyModel.Instance.Nickname);
    }

    public void OnOtherInfo(string nickName, string country, int eloPoint)
    {
        OnResetNickName(nickName);

        if (_flag != null)
        {
            _flag.sprite = LoadAllSprite.Instance.GetFlagAtlas("FlagAtlas_" + country);
        }

        if (_arenaPointField != null)
        {
            _arenaPointField.text = eloPoint.ToString();
        }
    }

    public void OnResetNickName( string nickName)
    {
        _nickNameField.text = nickName;
        if (_renameButton != null)
        {
            _renameButton.gameObject.SetActive(nickName.StartsWith("Summoner"));
        }

    }

    /// <summary>
    /// Opens the profile popup for the local player's own id. It is called only when OnMyInfo is
    /// asked to use the profile button.
    /// </summary>
    private void OnUseButton()
    {

        if (_profileButton != null)
        {
            _profileButton.onClick.AddListener(() =>
            {
                ProfilePopup.Instance.OnShow(MyInfo.Instance.Pid.ToString());
            });
        }

    }
}
