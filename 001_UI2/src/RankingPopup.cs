/*
 * Tier league ranking popup, created from an asset bundle on first access to Instance and
 * destroyed by Close. OnShow wires the close controls and the back button, registers for events,
 * requests the league list and computes the season end time. The list arrives in OnListTierLeague,
 * which fills the rows. When under a day remains, Update refreshes a countdown once per second
 * through OnSetTimer until the season ends.
 */
using System.Collections.Generic;
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

public class RankingPopup : PopupController
{
    [SerializeField] private RankingElement _rankingElement;
    [SerializeField] private Button _closeButton;
    [SerializeField] private Button _blank;

    [SerializeField] private Text _limitTimeTextField;
    [SerializeField] private Text _descTextField;

    [SerializeField] private GameObject _lock;
    [SerializeField] private GridLayoutGroup _grid;

    private System.DateTime _endTime;
    private System.DateTime _nowTime;
    private bool _isCountTime;

    private string _limitTimeMessage;

    private static RankingPopup _instance;
    
    private LobbyHandler _lobbyHandler;

    public static RankingPopup Instance
    {
        get
        {
            // Unity reports a destroyed object as equal to null, so after Close destroys the
            // popup, the next access loads and instantiates a fresh copy.
            if (_instance == null)
            {
                var req = BundleManager.Load<GameObject>("ui2/battle:RankingPopup");
                GameObject go = GameObject.Instantiate(req);
                _instance = go.GetComponent<RankingPopup>();
            }

            return _instance;
        }
    }
    
    public void OnDestroy()
    {
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.Unregister(this);
    }

    public void Close()
    {
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        Destroy( gameObject );
    }
    
    
    /// <summary>
    /// Counts the whole league periods elapsed since the configured start. The minutes are cast to
    /// int before dividing, so the division truncates, and Abs makes a start in the future count
    /// the same way. Example: a start 1000 minutes ago with PeriodMins 300 gives 3.
    /// </summary>
    private int CalculateCurrentSeason()
    {
        var Periodinfo = Common.StaticInfo.StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;
        return (int)System.Math.Abs((System.DateTime.UtcNow - Periodinfo.StartTime).TotalMinutes) / Periodinfo.PeriodMins;
    }

    public void OnShow()
    {
        GameManager.Instance.BackButtonController.OnAddBack(Close);

        _closeButton.onClick.AddListener(Close);
        _blank.onClick.AddListener(Close);

        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.Register(this);

        _lobbyHandler = FindObjectOfType<LobbyHandler>();
        _lobbyHandler.ListTierLeague();
        
        var staticTierData = Common.StaticInfo.StaticInfoManager.Instance.GetTierLeagueInfo();
        int migrateElo = staticTierData.Rewards[0].MigrateElo;

        // End of the current period. With the example above this is the start plus 4 × 300 = 1200
        // minutes, which is 200 minutes from now.
        _endTime = staticTierData.LeagueInfo.StartTime.AddMinutes((CalculateCurrentSeason() + 1) * staticTierData.LeagueInfo.PeriodMins);
        _descTextField.text = string.Format(Localizing.Instance.GetValue("UI.TierLeagueRanking.Reset"), migrateElo );

        OnSetLimitTime();
    }

    [Events.Event(Events.EventAttributeType.OnListTierLeague)]
    public void OnListTierLeague(Events.OnListTierLeagueParam param)
    {
        // The lock overlay covers the list whenever the request failed.
        _lock.gameObject.SetActive(param.Model.ErrorCode != Types.LobbyErrors.Success);
        if (param.Model.ErrorCode == Types.LobbyErrors.Success)
        {
            OnSetData(param.Model.list);
        }
    }

    private void OnSetData(List<List<string>> list)
    {
        for (int i = 0; i < list.Count;i++ )
        {
            int index = i;
            // Each row is a clone of the template placed under the same parent, then activated and
            // filled with its index and its string columns.
            GameObject obj = Instantiate(_rankingElement.gameObject, _rankingElement.gameObject.transform.parent);
            obj.SetActive(true);
            RankingElement script = obj.GetComponent<RankingElement>();
            script.OnSetData(index, list[index]);
        }

        RectTransform rt = _grid.gameObject.GetComponent<RectTransform>();
        // The grid height is set to one cell plus spacing per row, so the area fits every clone.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (_grid.cellSize.y + _grid.spacing.y) * list.Count);
    }

    private void OnSetLimitTime()
    {
        System.TimeSpan time = _endTime - System.DateTime.UtcNow;

        // TimeSpan.Days is zero when less than a full day remains. That case switches to the
        // hh:mm:ss countdown driven by Update; otherwise days and hours are shown once with no
        // timer.
        if (time.Days == 0)
        {
            _limitTimeMessage = Localizing.Instance.GetValue("UI.TierLeagueRanking.Season.LeftTime");
            _limitTimeTextField.text = string.Format(_limitTimeMessage, time.ToString(@"hh\:mm\:ss"));
            OnSetTimer();
        }
        else
        {
            _limitTimeTextField.text = string.Format(Localizing.Instance.GetValue("UI.TierLeagueRanking.Season.LeftDay"), time.Days, time.Hours);

            if (_endTime < _nowTime)
            {
                gameObject.SetActive(false);
            }
        }
    }
    private void OnSetTimer()
    {
        _isCountTime = true;

        System.TimeSpan time = _endTime - _nowTime;
        if (_endTime > _nowTime)
        {
            _limitTimeTextField.text = string.Format(_limitTimeMessage, time.ToString(@"hh\:mm\:ss"));
        }
        else
        {
            // Once the end time passes, counting stops, the list is locked and the finish text is
            // shown. If the arena point reaches the first grade's Elo, the model's end-time check
            // also runs and the popup closes.
            _isCountTime = false;
            _lock.SetActive(true);
            _limitTimeTextField.text = Localizing.Instance.GetValue("UI.TierLeagueRanking.Season.Finish");

            if (UI2.Lobby.LobbyModel.Instance.ArenaPoint >= Common.StaticInfo.StaticInfoManager.Instance.GetTierLeagueInfo().Grades[0].Elo)
            {
                UI2.Lobby.LobbyModel.Instance.OnCheckTierLeagueEndTime();
                Close();
            }      
        }
    }

    private void Update()
    {
        if (_isCountTime == false)
            return;

        // Comparing only the seconds field refreshes the display about once per second instead of
        // every frame.
        if (_nowTime.Second != System.DateTime.UtcNow.Second)
        {
            _nowTime = System.DateTime.UtcNow;
            OnSetTimer();
        }
    }
}
