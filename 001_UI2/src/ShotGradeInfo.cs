/*
 * Shows a grade image for a shot based on the fraction of maximum HP its damage dealt, and plays
 * the matching sound. Init must supply the maximum HP first. OnShow swaps the shown prefab
 * instance only when the matched grade changes. OnStartSound looks up the sound for the current
 * grade, and OnHide removes the image.
 */
using System.Collections.Generic;
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using Effect;
using UnityEngine;
using UnityEngine.UI;
using Utility;

[System.Serializable]
public class ShotGrade
{
    public GameObject ImagePath = default;
    public ShotGradeType Type = default;
    /// <summary>
    /// The lower bound is inclusive and the upper bound is exclusive, both as a fraction of maximum
    /// HP.
    /// </summary>
    public Vector2 Rate = new Vector2(0.1f, 0.2f);
}

public class ShotGradeInfo : MonoBehaviour
{
    [SerializeField] private GameObject _container = default;
    [SerializeField] private List<ShotGrade> _shotGrades = default;

    private float _maxHp = default;
    private GameObject _grade = null;
    private int _currentIndex = -1;

    public void Init(float maxHp)
    {
        _maxHp = maxHp;
    }

    public void OnShow(float totalDamage, bool isLast = false)
    {
        // For example, 150 damage against 1000 HP gives 0.15, which falls in the default range 0.1
        // to 0.2. A value matching no range leaves the current image in place.
        var value = totalDamage / _maxHp;

        for (int ii = 0; ii < _shotGrades.Count; ii++)
        {
            var rate = _shotGrades[ii].Rate;
            if ((value >= rate.x) &&
                (value < rate.y))
            {
                if (_currentIndex != ii)
                {
                    if (_grade != null)
                        Destroy(_grade);

                    _currentIndex = ii;
                    _grade = Instantiate(_shotGrades[ii].ImagePath, _container.transform);
                }

                break;
            }
        }
    }

    public void OnStartSound(int totalDamage)
    {
        if (_currentIndex == -1)
            return;

        string bgmPath = StaticInfoManager.Instance.SoundInfo.ShotGradeSounds
            .Find(x => x.Type == _shotGrades[_currentIndex].Type).Path;

        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(bgmPath);
    }

    public void OnHide()
    {
        if (_currentIndex == -1)
            return;

        if (_grade != null)
        {
            _currentIndex = -1;
            Destroy(_grade);
        }
    }
}
