/*
 * Season banner for the tier league. It shows the score the player's grade resets to, the time
 * left in the current season, and optionally a league-up message that fades in and out. The season
 * end is worked out from the league start time and the period length. When less than a day
 * remains, Update redraws a countdown once per second; at the end it invokes TimeOver and hides
 * the banner.
 */
using Common.StaticData.Ranking;
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeagueNotice : MonoBehaviour
{
    [SerializeField]
    private Text _limitTimeTextField;

    [SerializeField]
    private Text _resetScoreTextField;

    [SerializeField]
    private CanvasGroup _leagueUpEffect;
    
    private DateTime _endTime;

    private DateTime _nowTime;

    private bool _isCountTime;

    private string _limitTimeMessage;

    /// <summary>
    /// Must be assigned before the final-day countdown can reach the season end, because OnSetTimer
    /// invokes it directly.
    /// </summary>
    public Action TimeOver;

    private ConsumeGrade _grade;

    private void Awake()
    {
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Counts whole seasons since the league start. For example, a start 3000 minutes ago with a
    /// 1440-minute period gives 3000 / 1440 = 2 after integer division.
    /// </summary>
    int CalculateCurrentSeason()
    {
        TierLeagueInfoData info = StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;
        return (int)Math.Abs((DateTime.UtcNow - info.StartTime).TotalMinutes) / info.PeriodMins;
    }

    public void OnShow(ConsumeGrade grade, bool isInNewLeague)
    {
        _grade = grade;
        gameObject.SetActive(true);

        var tierLeagueInfo = StaticInfoManager.Instance.GetTierLeagueInfo();
        // The grade's position in Grades is used to index Rewards, so the two lists are expected
        // to be in the same order.
        int gradeIndex = tierLeagueInfo.Grades.FindIndex(x => x.Grade == _grade);
        int resetScore = tierLeagueInfo.Rewards[gradeIndex].MigrateElo;
        _resetScoreTextField.text = string.Format(Localizing.Instance.GetValue("UI.TierLeagueInfo.Season.ResetElo"), resetScore);
        
        // The current season ends where the next one starts. With 2 seasons elapsed, that is the
        // start time plus 3 × 1440 minutes.
        _endTime = tierLeagueInfo.LeagueInfo.StartTime.AddMinutes((CalculateCurrentSeason() + 1) * tierLeagueInfo.LeagueInfo.PeriodMins);
        OnSetLimitTime();
        
        if(isInNewLeague)
        {
            OnShowLeagueUpEffect();
        }
    }

    private void OnSetLimitTime()
    {
        var leftTime = _endTime - DateTime.UtcNow;
        
        // With under a day left, the field switches to an hh:mm:ss countdown and starts the
        // per-second timer. Otherwise days and hours are shown once, with no live update.
        if (leftTime.Days == 0)
        {
            _limitTimeMessage = Localizing.Instance.GetValue("UI.TierLeagueInfo.Season.LeftTime");
            _limitTimeTextField.text = string.Format(_limitTimeMessage, leftTime.ToString("hh':'mm':'ss"));
            OnSetTimer();
        }
        else
        {
            _limitTimeTextField.text = string.Format(Localizing.Instance.GetValue("UI.TierLeagueInfo.Season.LeftDay"), leftTime.Days, leftTime.Hours);
            if (_endTime < _nowTime)
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void OnSetTimer()
    {
        _isCountTime = true;
        var leftTime = _endTime - _nowTime;
        if (_endTime > _nowTime)
        {
            _limitTimeTextField.text = string.Format(_limitTimeMessage, leftTime.ToString("hh':'mm':'ss"));
        }
        else
        {
            _isCountTime = false;
            TimeOver();
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (!_isCountTime)
        {
            return;
        }

        // The text is redrawn only when the wall-clock second changes, so it updates about once
        // per second instead of every frame.
        if (_nowTime.Second != DateTime.UtcNow.Second)
        {
            _nowTime = DateTime.UtcNow;
            OnSetTimer();
        }
    }

    private void OnShowLeagueUpEffect()
    {
        _leagueUpEffect.gameObject.SetActive(true);
        _leagueUpEffect.transform.Find("Text").GetComponent<Text>().text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.TierLeague"), Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + _grade));
        _leagueUpEffect.alpha = 0f;

        // The sequence waits 0.5 s, fades in over 0.5 s, holds for 1 s, fades out over 0.5 s, then
        // hides the effect: 2.5 s in total.
        Sequence s = DOTween.Sequence();
        s.AppendInterval(0.5f);
        s.Append(_leagueUpEffect.DOFade(1f, 0.5f));
        s.AppendInterval(1f);
        s.Append(_leagueUpEffect.DOFade(0f, 0.5f));
        s.OnComplete(()=> _leagueUpEffect.gameObject.SetActive(false));
    }
}
