/*
 * Handles entering an arena match from the lobby and keeps the match view in step with league and
 * menu events. OnEnter compares the match's elixir cost with the player's elixir. If the player
 * has too little, it opens a message box whose button sends an OnMoveMenu message to the shop.
 * Otherwise it calls OnEnterMatch, which plays the start sound and sends the enqueue request. Init
 * fetches the view, but OnInitPlayerInfo fetches it too if that event arrives first.
 */
using Events;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Effect;
using UI2.Common;
using UI2.Lobby;
using UI2.Lobby.Common;
using UnityEngine;
using Utility;
using Net.WWW;

public class MatchManager : MonoBehaviour
{
    private MatchView _view;
    private LobbyHandler _lobbyHandler;

    /// <summary>
    /// Registering with the event system lets the [Event]-tagged handlers below receive messages;
    /// OnDestroy removes the registration.
    /// </summary>
    private void Awake()
    {
        SingletonMonoBehaviour<EventSystem>.Instance.Register(this);
    }

    public void Init()
    {
        _view = GetComponent<MatchView>();
        _view.Init();
        _lobbyHandler = FindObjectOfType<LobbyHandler>();
    }

    public void OnDestroy()
    {
        SingletonMonoBehaviour<EventSystem>.Instance.Unregister(this);
    }

    public void OnEnter(ArenaMatchType type)
    {
        LobbyModel.Instance.IsBattlePlay = false;
        MyInfo.Instance.MatchType = type;

        // A cost equal to the current elixir still passes, because only a strictly larger cost
        // blocks entry.
        int requireElixir = StaticInfoManager.Instance.ElixirMatchInfos[type].ElixirCost;

        if (requireElixir > LobbyModel.Instance.NumericPlayerInfo.Elixir)
        {
            MessageBox messageBox = MessageBox.Instance;
            messageBox.AddButton(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Button.Shop"), GotoShop, UIButton.ColorType.Blue);
            messageBox.Open(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Description"));
        }
        else
        {
            OnEnterMatch(type);
        }
    }

    private void GotoShop()
    {
        SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnMoveMenu, new OnMoveMenuParam(BottomMenu.SceneName.Shop, 1));
    }

    public void OnEnterMatch(ArenaMatchType type)
    {
        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.StartButtonSfxPath);
        MyInfo.Instance.MatchType = type;

        // The player id fills the {0} slot of the path, and the match type is sent in its string
        // form under KindMatch.
        WebClient.Instance.Request("/player/{0}/match/enqueuePlayer", MessageData.Data("KindMatch", Utility.MatchTypeConverter.ToString(type)), MyInfo.Instance.Pid);
    }

    [Event(EventAttributeType.OnInitPlayerInfo)]
    public void OnInitPlayerInfo(OnInitPlayerInfoParam param)
    {
        if (_view == null)
        {
            _view = GetComponent<MatchView>();
        }

        if (param.LoginInfo.WeeklyLeague != null)
        {
            // Defaults to level 1 when the login info carries no player or numeric info.
            int level = 1;
            if (param.LoginInfo.PlayerInfo != null && param.LoginInfo.PlayerInfo.NumericPlayerInfo != null)
            {
                level = param.LoginInfo.PlayerInfo.NumericPlayerInfo.Level;
            }

            _view.OnSetEndTime(level, param.LoginInfo.WeeklyLeague.start, param.LoginInfo.WeeklyLeague.end);
        }
        else
        {
            _view.OnSetEndTime();
        }


    }

    [Event(EventAttributeType.OnChangeMenu)]
    public void OnChangeMenu(OnChangeMenuParam param)
    {
        // Menu changes that arrive before a view has been found are ignored.
        if (_view == null)
        {
            return;
        }

        _view.OnChangeMenu(param.SceneName);
    }
}
