using DG.Tweening;
using UnityEngine;

/// <summary>
/// Swells the damage total on each hit, more for a hit that takes a larger share of the max HP.
/// </summary>
public class DamageHitMotion : MonoBehaviour
{
    private float _maxHp;

    public void Init(float maxHp)
    {
        _maxHp = maxHp;
    }

    /// <summary>
    /// A hit of a tenth of the max HP swells the total to 1.1 times, and any hit to 2 times at
    /// most, before it settles back.
    /// </summary>
    public void HitMotion(int delta)
    {
        var scale = 1f + Mathf.Min(delta / _maxHp, 1f);

        var seq = DOTween.Sequence();
        seq.Append(transform.DOScale(scale, 0.05f));
        seq.Append(transform.DOScale(1f, 0.1f));
    }
}
