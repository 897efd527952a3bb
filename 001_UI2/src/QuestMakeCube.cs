/*
 * Shows the lobby progress cube for the first periodic mission of type MakeCube: a fill gauge and
 * count while it runs, a reward button once the completed count reaches the repeat count, and a
 * countdown once the mission is spent. State arrives through the event system. OnInitPlayerInfo
 * and OnUpdatePeriodicMission store the model and redraw, OnChangeArenaPoint toggles visibility,
 * and Update ticks once per second to refresh the countdown and the stack badge. When the
 * countdown runs out, one refresh request goes to the lobby handler, and no further request is
 * sent until an update for the same mission arrives.
 */
using System;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Events;
using Net.WWW.Model;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;

public class QuestMakeCube : MonoBehaviour
{
    [SerializeField] private Text _titleField;
    [SerializeField] private Image _progressBar;
    [SerializeField] private Text _timerField;
    [SerializeField] private Text _countField;
    [SerializeField] private GameObject _complete;
    [SerializeField] private GameObject _gauge;
    [SerializeField] private Button _receiveReward;
    [SerializeField] private GameObject _stack;
    [SerializeField] private Text _tierField;
    [SerializeField] private GameObject _badge;
    [SerializeField] private Text _badgeText;
    [SerializeField] private GameObject _fullMark;

    /// <summary>
    /// Time of the last per-second tick. Only Update sets it, and the countdown in OnSetData is
    /// measured against it.
    /// </summary>
    private DateTime _nowTime;
    private float    _maxCount;
    private float    _count;
    private bool     _isComplete;
    private LobbyHandler _lobbyHandler;
    
    private PeriodicMissionModel _model;
    /// <summary>
    /// Set when an expiry refresh has been sent and cleared by OnUpdatePeriodicMission, so the
    /// countdown asks the server once rather than every second.
    /// </summary>
    private bool _isRequestUpdateMission;

    private void Awake()
    {
        // Starts hidden; only OnChangeArenaPoint shows it, and only when the arena point is
        // non-zero.
        gameObject.SetActive(false);
        _complete.SetActive(false);
        _badge.SetActive(false);
        var button = GetComponent<Button>();
        button.onClick.AddListener(OnShowTooltip);
        _receiveReward.onClick.AddListener(OnReceiveReward);
        _lobbyHandler = FindObjectOfType<LobbyHandler>();

        EventSystem.Instance.Register(this);
    }

    public void OnDestroy()
    {
        EventSystem.Instance.Unregister(this);
    }
    
    private void OnSetProgressBar()
    {
        _gauge.SetActive(_isComplete == false);

        if (_isComplete == false)
        {
            _complete.SetActive(false);
            // With 2 completed of 5, the fill is 0.4 and the text reads "2/5".
            _progressBar.fillAmount =  _count/_maxCount;
            _countField.text        =  string.Format("{0}/{1}", _count, _maxCount);
            _titleField.text        =  Localizing.Instance.GetValue("UI.QuestInfo.CraftWindow.Title");
        }
        else
        {
            _titleField.text = Localizing.Instance.GetValue("UI.Lobby.QuestInfo.CompleteCraft");
            OnSetData();
        }
    }

    [Event(EventAttributeType.OnInitPlayerInfo)]
    public void OnInitPlayerInfo(OnInitPlayerInfoParam param)
    {
        _maxCount = 0;
        _count    = 0;

        var periodicMissions = param.LoginInfo.PeriodicMissions;
        
        // Only the first MakeCube mission is used; if none is present, the previous model is kept.
        for (int i = 0; i < periodicMissions.Count; i++)
        {
            var model = periodicMissions[i];
            var info = StaticInfoManager.Instance.PeriodicMissionInfos[model.id];

            if (info.Type != PeriodMissionType.MakeCube)
                continue;

            SetModelInfo(model, info);
            OnShowRewardButton(_model.completeCount >= info.RepeatCount);
            break;
        }
    }

    [Event(EventAttributeType.OnUpdatePeriodicMission)]
    public void OnUpdatePeriodicMission(OnUpdatePeriodicMissionParam param)
    {
        // Ignores updates that arrive before a model exists and updates for any other mission.
        if (_model                   == null 
            || param.PeriodicMission == null 
            || _model.id             != param.PeriodicMission.id)
            return;

        var info = StaticInfoManager.Instance.PeriodicMissionInfos[param.PeriodicMission.id];
        SetModelInfo(param.PeriodicMission, info);
        OnShowRewardButton(_model.completeCount >= info.RepeatCount);

        _isRequestUpdateMission = false;
    }

    [Event(EventAttributeType.OnChangeArenaPoint)]
    public void OnChangeArenaPoint(OnChangeArenaPointParam param)
    {
        gameObject.SetActive(param.ArenaPoint != 0);
        _tierField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), param.MysticOrbLevel);;
    }

    private void OnShowRewardButton(bool isShow)
    {
        _receiveReward.gameObject.SetActive(isShow);
        // The gauge shows only while there is neither a reward to claim nor a spent mission.
        _gauge.gameObject.SetActive(isShow == false && _isComplete == false);
    }

    private void SetModelInfo(PeriodicMissionModel model, PeriodicMissionInfo info)
    {
        _model      = model;
        // A mission counts as spent only when nothing is completed and nothing remains.
        _isComplete = model.completeCount == 0 && model.remainCount == 0;
        _maxCount   = info.RepeatCount;
        _count      = model.completeCount;
        
        OnSetProgressBar();
    }

    private void OnSetData()
    {
        if (_model == null)
            return;

        var info = StaticInfoManager.Instance.PeriodicMissionInfos[_model.id];

        // A zero interval means neither the countdown nor the stack badge is drawn.
        if (info.Interval == 0)
            return;

        if (_isComplete == true)
        {
            // Remaining time until the next batch: lastReceive plus Interval seconds, minus the
            // last tick.
            var time = _model.lastReceive.AddSeconds(info.Interval) - _nowTime;

            if (time.TotalSeconds <= 0 && _isRequestUpdateMission == false)
            {
                _lobbyHandler.RefreshPeriodicMission(_model.id);
                _isRequestUpdateMission = true;
            }
            
            _gauge.SetActive(false);
            OnShowRewardButton(false);
            _complete.SetActive(true);
            _timerField.text = time.ToString(@"hh\:mm\:ss");
        }

        ShowStack();
    }

    private void Update()
    {
        // Comparing the seconds field makes the refresh run about once per wall-clock second
        // instead of every frame.
        if (_nowTime.Second != DateTime.UtcNow.Second)
        {
            _nowTime = DateTime.UtcNow;
            OnSetData();
        }
    }

    private void OnShowTooltip()
    {
        var tooltip = Instantiate(BundleManager.Load<GameObject>("ui2/common:QuestMakeCubeInfoPopup"));
    }
    
    private void OnReceiveReward()
    {
        // The button is shown only through SetModelInfo's callers, so _model is set by the time
        // this runs.
        _lobbyHandler.RewardPeriodicMission(_model.id);
    }
    
    private void ShowStack()
    {
        var periodicMissionInfo = StaticInfoManager.Instance.PeriodicMissionInfos[_model.id];
        // Batches on hand, rounded up. Remain 3 and complete 2 with RepeatCount 3 gives ceil(5/3)
        // = 2.
        var value               = Mathf.CeilToInt((_model.remainCount + _model.completeCount) / (float) periodicMissionInfo.RepeatCount);
        var diff                = (int)(DateTime.UtcNow - _model.lastReceive).TotalSeconds;
        
        // Once a full interval has passed since lastReceive, measured from the current clock
        // rather than _nowTime, one more batch is counted. The total is capped at AccumulateCount
        // / RepeatCount in integer division, so 9 and 3 give a cap of 3.
        if (diff >= periodicMissionInfo.Interval)
            value = Mathf.Min(value + 1, periodicMissionInfo.AccumulateCount / periodicMissionInfo.RepeatCount);
        
        _badge.SetActive(value > 0);
        _badgeText.text = value.ToString();
        // The stack graphic appears from two batches up, and the full mark appears only at the
        // cap.
        _stack.SetActive(value > 1);
        _fullMark.SetActive(value == periodicMissionInfo.AccumulateCount / periodicMissionInfo.RepeatCount);
    }
}
