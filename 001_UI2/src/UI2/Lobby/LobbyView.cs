/*
 * Wraps the lobby screen: it shows the bottom menu and the top info bar and forwards menu moves
 * and top-bar refreshes to them. LobbyManager calls Init after the login data is stored.
 */
using Events;
using System;
using UI2.Lobby.Common;
using UnityEngine;
using Utility;
using static UI2.Lobby.Common.BottomMenu;

namespace UI2.Lobby
{
    public class LobbyView : MonoBehaviour
    {
        [SerializeField]
        private BottomMenu _bottomMenu;
        [SerializeField]
        private TopInfo _topInfo;

        public BottomMenu BottomMenu
        {
            get { return _bottomMenu; }
        }

        public void Init()
        {
            _bottomMenu.gameObject.SetActive(true);
            _topInfo.gameObject.SetActive(true);
            OnSetTopInfo();
        }

        public void OnSetTopInfo()
        {
            _topInfo.OnSetTopInfo();
        }

        public void OnMoveMenu(SceneName sceneName, bool direct = false)
        {
            // The scene enum value is passed as the menu index.
            _bottomMenu.OnSelectMenu((int)sceneName, direct);
        }

        public void OnShowElixierMatchNotice(int season, DateTime startTime, DateTime endTime)
        {
            // Stores the season only when no value exists yet, so later calls never overwrite it.
            if (!SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Contains("ElixerMatchSeason"))
            {
                SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Set("ElixerMatchSeason", season);
            }
        }
    }
}
