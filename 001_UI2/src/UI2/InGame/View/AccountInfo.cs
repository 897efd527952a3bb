using UnityEngine;
using UnityEngine.UI;

namespace UI2.InGame.View
{
    /// <summary>
    /// A player's name, guild and rating on the battle screen.
    /// </summary>
    public class AccountInfo : MonoBehaviour
    {
        [SerializeField] private Text _nickName;
        [SerializeField] private Text _guildName;
        [SerializeField] private Text _arenaPoint;

        public void OnSetInfo(AccountInfoModel info)
        {
            _nickName.text = info.NickName;
            _guildName.text = info.GuildName;
            _arenaPoint.text = info.ArenaPoint.ToString();
        }
    }
}
