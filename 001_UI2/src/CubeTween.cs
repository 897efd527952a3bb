using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A cube prefab's motions: a shake while its grade may change, and the opening, a swell and
/// vanish after which OnOpen is raised.
/// </summary>
public class CubeTween : MonoBehaviour
{
    public UnityEvent OnOpen = new UnityEvent();

    public void Init()
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
    }

    public void OnStartMotion()
    {
        transform.DOShakePosition(1f, 10f, 10, 90f, false);
    }

    public void OnOpenTween()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(1.2f, 0.2f).SetEase(Ease.OutCubic));
        sequence.Append(transform.DOScale(0f, 0.2f).SetEase(Ease.InBack));
        sequence.OnComplete(() => OnOpen.Invoke());
    }
}
