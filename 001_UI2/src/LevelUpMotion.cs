/*
 * Plays a staged level-up animation: a card-count bar drains while its count text falls, the level
 * label goes up by one, the info panel slides up, and then each stat element plays in turn before
 * the button appears. OnShowBasicInfoMotion is the only public entry, and each stage starts the
 * next from its completion callback, in the order bar, move, elements, button. Each stage also
 * replaces _skipAction with a call that finishes that stage at once. Update runs that call on a
 * left click while _isAbleSkip is set, so one click ends the current stage and its completion
 * moves on to the next.
 */
using System.Collections.Generic;
using DG.Tweening;
using Effect;
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utility;

public class LevelUpMotion : MonoBehaviour
{
    [SerializeField] private BasicInfo _basicInfo;
    [SerializeField] private LevelUpStateElement _element;
    [SerializeField] private GameObject _button;

    /// <summary>
    /// Elements played in list order, taken from the caller; it must hold at least one entry,
    /// because the element stage indexes it without a check.
    /// </summary>
    List<LevelUpStateElement> _elements;
    System.Action _skipAction;
    /// <summary>
    /// Starts at -1 so the first increment in OnPlayElementMotion selects entry 0; it is never
    /// reset.
    /// </summary>
    int _currentElementIndex = -1;
    bool _isAbleSkip;

    void Update()
    {
        // The null check matters because the last element clears _skipAction before the button
        // appears.
        if (UnityEngine.Input.GetMouseButtonDown(0) && _isAbleSkip && _skipAction != null)
        {
            _skipAction();
        }
    }

    ///<summary>
    /// ベーシック情報表示演出
    ///</summary>
    public void OnShowBasicInfoMotion(int currentCount, int needLevelUpCount, int nextNeedCount, List<LevelUpStateElement> elements)
    {
        float time = 0.7f;
        // Level before the level-up, read back from the label, so LevelField must already hold an
        // integer or int.Parse throws.
        int level = int.Parse(_basicInfo.LevelField.text);
        // Cards left after paying for the level, e.g. 25 held and 20 needed leaves 5.
        int toCardCount = currentCount - needLevelUpCount;
        float currentPer = (float)currentCount / (float)needLevelUpCount;
        float toPer = (float)toCardCount / (float)needLevelUpCount;
        // Count per frame at 60 frames per second, which picks the bar's length. For example, 20
        // cards over 0.7 s gives 20 / 42 ≈ 0.48, below 0.5, so time becomes 0.4 and the step
        // becomes 20 / 24 ≈ 0.83.
        float durationPerCountPiece = (float)needLevelUpCount / (60.0f * time);
        if (durationPerCountPiece < 0.5f)
        {
            time = 0.4f;
            durationPerCountPiece = (float)needLevelUpCount / (60.0f * time);
        }
        var soundId = EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.UpgradeUseCardSfxPath);
        float count = (float)currentCount;
        _elements = elements;
        _basicInfo.CountField.text = string.Format("{0}/{1}", currentCount, needLevelUpCount);
        // Image clamps fillAmount to 0..1, so with 25/20 the bar starts full and drains linearly
        // to 0.25.
        _basicInfo.PrograssBar.fillAmount = currentPer;
        _basicInfo.PrograssBar.DOFillAmount(toPer, time).SetEase(Ease.Linear)
            .OnUpdate(() => 
            {
                // Subtracts need * deltaTime / time each frame, so across the tween the text falls
                // by about needLevelUpCount, e.g. from 25 to about 5, shown rounded up.
                count -= needLevelUpCount * Time.deltaTime / time;
                _basicInfo.CountField.text = string.Format("{0}/{1}", Mathf.CeilToInt(count), needLevelUpCount) ;
            })
            .OnComplete(() =>
            {
                // A next requirement of 0 marks max level: the max icon appears and the count
                // stays against the old requirement; otherwise the bar restarts at leftover/next,
                // e.g. 5/30.
                if (nextNeedCount != 0)
                {
                    _basicInfo.PrograssBar.fillAmount = (float)toCardCount / (float)nextNeedCount;
                    _basicInfo.CountField.text = string.Format("{0}/{1}", toCardCount, nextNeedCount);
                }
                else
                {
                    _basicInfo.MaxIcon.SetActive(true);
                    _basicInfo.CountField.text = string.Format("{0}/{1}", toCardCount, needLevelUpCount);
                }
                _basicInfo.Effect.SetActive(true);
                _basicInfo.LevelField.text = (level + 1).ToString();
                EffectManager.Instance.Detach(soundId);
                OnMoveBasicInfo();
            });

        _skipAction = new System.Action(() =>
        {
            // Killing with complete runs OnComplete, so a skip still updates the level text and
            // starts the slide.
            _basicInfo.PrograssBar.DOKill(true);
        });

        _basicInfo.PrograssBar.DOPlay();
        _isAbleSkip = true;
    }

    ///<summary>
    /// ベーシック情報移動演出
    ///</summary>
    private void OnMoveBasicInfo()
    {
        // Slides the panel up 440 local units after a 0.3 s delay; the end position is set again
        // on completion, so a skip also lands exactly there.
        var movePosition = _basicInfo.Parent.transform.localPosition;
        movePosition.y += 440;

        _basicInfo.Parent.transform.DOLocalMove(movePosition, 0.5f)
            .SetDelay(0.3f)
            .SetEase(Ease.OutQuint)
            .OnComplete(() =>
            {
                _basicInfo.Parent.transform.localPosition = movePosition;
                OnPlayElementMotion();
            });

        _skipAction = new System.Action(() =>
        {
            _basicInfo.Parent.transform.DOKill(true);
        });

        _basicInfo.Parent.transform.DOPlay();
    }

    ///<summary>
    /// エレメント表示演出
    ///</summary>
    private void OnPlayElementMotion()
    {
        // Advancing before indexing means an empty list throws here.
        _currentElementIndex++;
        var se = Effect.EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.UpgradeShowStatsSfxPath);
        var element = _elements[_currentElementIndex];
        element.OnPlayMotion();
        // The last element's completion clears the skip action and shows the button; any other
        // starts the next element. Each then plays the end sound and detaches its own start sound.
        element.OnCompletMotion.AddListener(() => 
        {
            if (_currentElementIndex == _elements.Count - 1)
            {
                _skipAction = null;
                OnShowButton();
            }
            else
            {
                OnPlayElementMotion();
            }
			Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.UpgradeShowStatsEndSfxPath);
			Effect.EffectManager.Instance.Detach(se);
        });

        // The skip is passed to the element, whose completed sequence raises OnCompletMotion and
        // so keeps the chain going.
        _skipAction = new System.Action(() =>
        {
            element.OnSkipMotion();
        });
    }
    
    ///<summary>
    /// ボタン表示演出
    ///</summary>
    private void OnShowButton() 
    {
        // From here on, clicks no longer skip anything.
        _isAbleSkip = false;
        _button.SetActive(true);
    }
}
