/*
 * Drives the elixir match lobby panel. It fills entry buttons from static match info, shows a
 * countdown to the event end and places a lock overlay over the panel while the event is closed or
 * the player's level is too low. OnSetEndTime decides open or closed from the start and end times.
 * OnSetLimitTime writes the remaining time and may start a per-second timer that Update advances
 * through OnSetTimer. The lock overlay is created lazily by OnShowLock, and its Open event clears
 * the cached reference.
 */
using System;
using System.Collections.Generic;
using Common.Types;
using DynamicInfo;
using Events;
using UI2.Common;
using UI2.InGame.View;
using UI2.Lobby;
using UI2.Lobby.Common;
using UI2.Lobby.Match.View;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utility;

public class MatchView : MonoBehaviour
{
    [SerializeField]
    private List<EnterButton> _enterButtns;

    [SerializeField]
    private Matching _matching;

    [SerializeField]
    private Text _limitTimeTextField;

    private MatchManager _matchManager;

    private DateTime _startTime;

    private DateTime _endTime;

    private DateTime _nowTime;

    private bool _isCountTime;

    private string _limitTimeMessage;

    private bool _isLock;

    private bool _isOpen;

    private bool _isMatchShow;

    private ElixirMatchLock _elixirMatchLock;

    private void Awake()
    {
        _matchManager = GetComponent<MatchManager>();
    }

    public void Init()
    {
        // Infos are paired with buttons in collection enumeration order, so the first info goes to
        // the first button. Infos beyond the button count are skipped, while count still
        // increases.
        Dictionary<ArenaMatchType, Common.StaticData.ElixirMatchInfo>.ValueCollection arenaInfos = Common.StaticInfo.StaticInfoManager.Instance.ElixirMatchInfos.GetList();
        int count = 0;
        foreach (Common.StaticData.ElixirMatchInfo info in arenaInfos)
        {
            if(count < _enterButtns.Count)
            {
                ArenaMatchType type = info.MatchType;
                EnterButton enterButton = _enterButtns[count];
                Button button = enterButton.Button;
                enterButton.TitleField.text = info.Name.GetValue();
                enterButton.CostField.text = info.ElixirCost.ToString();
                // The reward shown is cost times the winner scale, for example a cost of 100 with
                // a scale of 2 displays 200.
                enterButton.ElixirField.text = (info.ElixirCost * info.WininnerRewardScale).ToString();
                // type is declared inside the loop, so each closure captures its own match type
                // rather than the last one.
                button.onClick.AddListener(() => _matchManager.OnEnter(type));
            }

            ++count;
        }
    }

    public void OnSetEndTime(int playerlevel, DateTime startTime, DateTime endTime)
    {
        _endTime = endTime;
        _startTime = startTime;
        // The window is half-open: open exactly at startTime, closed exactly at endTime.
        if (_startTime <= DateTime.UtcNow && _endTime > DateTime.UtcNow)
        {
            _isOpen = true;
            if (playerlevel < 2)
            {
                // A level below 2 during the open window still shows the overlay, and OnShow(true)
                // then displays its level-limit part.
                OnShowLock();
            }

            OnSetLimitTime();
        }
        else
        {
            _isOpen = false;
            OnShowLock();
        }
    }

    public void OnSetEndTime()
    {
        _isOpen = false;
        OnShowLock();
    }

    public void OnChangeMenu(BottomMenu.SceneName sceneName)
    {
        if (LobbyModel.Instance.WeeklyLeague == null)
        {
            return;
        }

        // Only acts while an overlay exists and the weekly league window is current. A player
        // above level 1 gets the countdown refreshed and the overlay closed, and anyone else gets
        // the overlay re-shown with the level-limit part.
        _isMatchShow = sceneName == BottomMenu.SceneName.ElixirMatch;
        if (_isMatchShow && _elixirMatchLock != null)
        {
            DateTime startTime = LobbyModel.Instance.WeeklyLeague.start;
            DateTime endTime = LobbyModel.Instance.WeeklyLeague.end;
            DateTime nowTime = DateTime.UtcNow;
            if (startTime <= nowTime && endTime > nowTime)
            {
                if (LobbyModel.Instance.PlayerInfo.NumericPlayerInfo.Level > 1)
                {
                    OnSetLimitTime();
                    _elixirMatchLock.Close();
                }
                else
                {
                    _elixirMatchLock.OnShow(true);
                }
            }
        }
    }

    private void OnSetLimitTime()
    {
        TimeSpan limitTime = _endTime - DateTime.UtcNow;
        // Days is 0 for under 24 hours. For 5h 3m left the text shows "05:03:00" and the
        // per-second timer starts. For 2 days 7 hours it uses the day message with 2 and 7 and no
        // timer runs.
        if (limitTime.Days == 0)
        {
            _limitTimeMessage = Localizing.Instance.GetValue("UI.Event.ElixirMatch.LeftTime");
            _limitTimeTextField.text = string.Format(_limitTimeMessage, limitTime.ToString("hh':'mm':'ss"));
            OnSetTimer();
        }
        else
        {
            _limitTimeTextField.text = string.Format(Localizing.Instance.GetValue("UI.Event.ElixirMatch.LeftDay"), limitTime.Days, limitTime.Hours);
        }
    }

    private void OnSetTimer()
    {
        // The remaining time is measured against _nowTime, which Update advances, not against the
        // live clock.
        TimeSpan limit = _endTime - _nowTime;
        if (_endTime > _nowTime)
        {
            _limitTimeTextField.text = string.Format(_limitTimeMessage, limit.ToString("hh':'mm':'ss"));
            _isCountTime = true;
        }
        else
        {
            _isCountTime = false;
            _limitTimeTextField.text = Localizing.Instance.GetValue("UI.Event.ElixirMatch.End");
            // If the panel is visible, the lock appears only after the player confirms the end
            // message; otherwise it is shown at once.
            if (_isMatchShow)
            {
                MessageBox messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), () =>
                {
                    _isOpen = false;
                    OnShowLock();
                }, UIButton.ColorType.Blue);
                messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.LobbyErrors.Event.ElixirMatch.End"));
            }
            else
            {
                _isOpen = false;
                OnShowLock();
            }
        }
    }

    private void Update()
    {
        if (!_isCountTime)
        {
            return;
        }

        // Refreshes whenever the second digit of the clock changes, so the countdown redraws about
        // once per second.
        if (_nowTime.Second != DateTime.UtcNow.Second)
        {
            _nowTime = DateTime.UtcNow;
            OnSetTimer();
        }
    }

    private void OnShowLock()
    {
        if (_elixirMatchLock == null)
        {
            // The prefab is parented to this view's transform and kept at its local layout
            // (worldPositionStays false).
            GameObject limit = Instantiate(BundleManager.Load<GameObject>("ui2/elixir_match:ElixirMatchLock"), transform, false);
            _elixirMatchLock = limit.GetComponent<ElixirMatchLock>();
            _elixirMatchLock.Open.AddListener(() =>
            {
                // Close destroys the overlay, so clearing the reference here makes the next
                // OnShowLock instantiate a fresh one.
                _elixirMatchLock = null;
                _isLock = false;
            });
        }

        _elixirMatchLock.OnShow(_isOpen);
    }

    public void OnShowMatching()
    {
        if (_matching.gameObject.activeSelf)
        {
            return;
        }

        _matching.gameObject.SetActive(true);
    }

    public void OnShowMatchingSuccess(MatchInfo matchInfo)
    {
        Destroy(_matching?.gameObject);
        SimplePlayerInfo enemyUserInfo;
        SimplePlayerInfo myUserInfo;
        if (matchInfo.Player1.nickname == MyInfo.Instance.Playerinfo.Nickname)
        {
            enemyUserInfo = matchInfo.Player2;
            myUserInfo = matchInfo.Player1;
        }
        else
        {
            enemyUserInfo = matchInfo.Player1;
            myUserInfo = matchInfo.Player2;
        }
    }
}
