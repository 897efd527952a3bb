/*
 * Plays the staged reveal of a battle result screen with DOTween sequences. Awake hides every
 * canvas group, and a caller starts the chain with OnShowRewards. The two reward groups fade in,
 * then each elixir icon flies to its gauge slot. When the last icon finishes, the win reward, OK
 * button and quest reward are shown in turn. OnChangeElixirIndex is raised once per icon as it
 * lands, carrying that icon's index. The icon and position lists are assigned from outside through
 * the public properties and are matched by index.
 */
using System.Collections.Generic;
using DG.Tweening;
using Effect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utility;

public class ResultMotion : MonoBehaviour
{
    public class OnChangeElixirIndexEvent : UnityEvent<int>
    {
    }

    /// <summary>
    /// Listeners receive the index of each elixir icon as its flight finishes, in the order the
    /// sequences complete.
    /// </summary>
    public OnChangeElixirIndexEvent OnChangeElixirIndex = new OnChangeElixirIndexEvent();

    [SerializeField] private CanvasGroup _reward1;

    [SerializeField] private CanvasGroup _reward2;

    [SerializeField] private CanvasGroup _winReward;

    [SerializeField] private CanvasGroup _questReward;

    [SerializeField] private CanvasGroup _okButton;

    [SerializeField] private GameObject _elixirGauge;

    private List<Image> _elixirMotionIcon;

    private List<Transform> _elixirIconsPos;

    public List<Image> ElixirMotionIcon
    {
        get => _elixirMotionIcon;
        set => _elixirMotionIcon = value;
    }

    public List<Transform> ElixirIconsPos
    {
        get => _elixirIconsPos;
        set => _elixirIconsPos = value;
    }

    private void Awake()
    {
        _reward1.alpha = 0;
        _reward2.alpha = 0;
        _winReward.alpha = 0;
        _questReward.alpha = 0;
        _okButton.alpha = 0;
    }

    public void OnShowRewards()
    {
        var seq = DOTween.Sequence();

        seq.Append(_reward1.DOFade(1, 0.2f).SetEase(Ease.InCubic));
        seq.Append(_reward2.DOFade(1, 0.2f).SetEase(Ease.InCubic));
        seq.OnComplete(OnShowGaugeElixirMotion);
    }

    public void OnShowWinRewards()
    {
        var seq = DOTween.Sequence();

        seq.Append(_winReward.DOFade(1, 0.2f).SetEase(Ease.InCubic));
        seq.Append(_okButton.DOFade(1, 0.2f).SetEase(Ease.InCubic));

        seq.OnComplete(OnShowQuestReward);
    }

    private void OnShowQuestReward()
    {
        if (!_questReward.gameObject.activeSelf)
            return;

        _questReward.alpha = 1;
        // The quest reward starts at five times its size with zero depth scale and shrinks to
        // normal scale over 0.5 s. Nothing happens here if the quest reward object was left
        // inactive.
        _questReward.gameObject.transform.localScale = new Vector3(5, 5, 0);

        var seq = DOTween.Sequence();
        seq.Append(_questReward.gameObject.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InCubic));

        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.BattleQuestStarSfxPath);
    }

    private void OnShowGaugeElixirMotion()
    {
        // With no icons to animate, the gauge step is skipped and the chain goes straight on to
        // the win rewards.
        if ((_elixirMotionIcon == null) || (_elixirMotionIcon.Count == 0))
        {
            OnShowWinRewards();
            return;
        }

        for (int ii = 0; ii < _elixirMotionIcon.Count; ii++)
        {
            // This copy is made on each pass so each completion callback reports its own icon
            // index rather than the loop variable's final value.
            var index = ii;
            var elixirIcon = _elixirMotionIcon[ii].gameObject;
            elixirIcon.transform.SetParent(_reward2.gameObject.transform);

            var seq = DOTween.Sequence();

            // The icons are staggered 0.15 s apart, and each sequence lasts 0.75 s (0.15 + 0.5 +
            // 0.05 + 0.05). With three icons they finish at 0.75, 0.9 and 1.05 s.
            seq.SetDelay(ii * 0.15f);

            seq.OnStart(
                () => SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(
                    Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.DamageBonusSfxPath));

            seq.Append(elixirIcon.transform.DOScale(2.5f, 0.15f).SetEase(Ease.OutBack));

            // _elixirIconsPos must hold at least as many entries as the icon list. The target is
            // that transform's local position, applied in the space of the icon's new parent.
            seq.Append(elixirIcon.transform.DOLocalMove(_elixirIconsPos[ii].localPosition, 0.5f).SetEase(Ease.Linear));
            seq.Append(_elixirGauge.transform.DOScale(1.4f, 0.05f));
            seq.Join(elixirIcon.GetComponent<Image>().DOFade(0, 0.05f));
            seq.Append(_elixirGauge.transform.DOScale(1, 0.05f));

            seq.OnComplete(() => OnSetElixir(index));
        }
    }

    private void OnSetElixir(int index)
    {
        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(
            Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.DamageBonusApplySfxPath);

        OnChangeElixirIndex.Invoke(index);

        // All sequences have the same length and increasing delays, so the last index completes
        // last and alone starts the next stage.
        if (index == _elixirMotionIcon.Count - 1)
            OnShowWinRewards();
    }
}
