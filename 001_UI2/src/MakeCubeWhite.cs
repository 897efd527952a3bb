/*
 * Animates the cube pieces cycling through the colours of the eligible grades until they settle on
 * the result. OnInit tints every piece. OnShow collects the grades that are possible at an elixir
 * level, finds the result's index, picks a random decoy index and, after 0.5 s, starts a tween
 * chain on each piece. OnTweenComplete slows each chain by 20% per step and then steers it to
 * _firstIndex, the lower of the result and decoy indexes. Once every piece arrives, OnEndTween,
 * OnCompleteTween and OnResultShow stage the final reveal and fire OnFinish. The indexes, _count
 * and _selectColors are shared state that OnShow resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using Effect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 확률형 큐브 모션
/// </summary>
public class MakeCubeWhite : MonoBehaviour
{
    [SerializeField] private List<Image> _cubePieces;
    [SerializeField] private List<Image> _linePieces;
    [SerializeField] private List<Image> _lightImages;
    [SerializeField] private GameObject _cubeEffect;
    [SerializeField] private GameObject _cubeEffectBack;
    [SerializeField] private GameObject _blackBack;
    [SerializeField] private ProbablityCubeList _probablityCubeList;
    
    /// <summary>
    /// Colours of the eligible grades in table order; every colour index used by the tween methods
    /// points into this list.
    /// </summary>
    private List<UnityEngine.Color32> _selectColors = new List<Color32>();
    /// <summary>
    /// Indexed by the ConsumeGrade value, so it must hold an entry for the highest grade plus one,
    /// which OnInit reads.
    /// </summary>
    private List<Color32> _colors = new List<Color32>()
    {
        new Color32(255,218,66,255), new Color32(114,70,46,255), new Color32(180,239,255,255),
        new Color32(255,218,66,255), new Color32(60,255,199,255), new Color32(0,79,255,255),
        new Color32(255,20,5,255), new Color32(101,39,101,255), new Color32(38,38,38,255), new Color32(255,20,5,255)
    };

    private List<Color32> _lineColors = new List<Color32>()
    {
        new Color32(107,51,30,255), new Color32(45,29,26,255), new Color32(61,65,75,255),
        new Color32(107,51,30,255), new Color32(0,60,60,255), new Color32(0,22,82,255),
        new Color32(101,0,0,255), new Color32(147,0,151,255), new Color32(60,60,60,255), new Color32(101,0,0,255)
    };

    /// <summary>
    /// One outward offset per piece, used by every OnTween, so it must have at least as many
    /// entries as _cubePieces.
    /// </summary>
    private List<Vector3> _localPosition = new List<Vector3>()
    {
        new Vector3(90,-35,0), new Vector3(3,-28,0), new Vector3(-88,-40,0),
        new Vector3(58,38,0), new Vector3(8,112,0), new Vector3(-67,53,0)
    };
    
    /// <summary>
    /// Captured when the cycle starts; each tween moves its piece back to this position.
    /// </summary>
    private List<Vector3> _orgPosition;
    /// <summary>
    /// Index of the result grade in the eligible list; it keeps its previous value if the result
    /// grade is not in that list.
    /// </summary>
    private int _selectIndex;
    private int _lastChangeIndex;
    /// <summary>
    /// The lower of the result and decoy indexes; every chain converges on this colour first.
    /// </summary>
    private int _firstIndex;
    /// <summary>
    /// Number of pieces whose chain has reached _firstIndex; once it equals the piece count, the
    /// end tweens start.
    /// </summary>
    private int _count;
    private ConsumeGrade _grade;
    private List<Color32> _lightImageOriginColors = new List<Color32>()
    {
        new Color32(255,156,252, 255), new Color32(238,11,242, 255)
    };
    public OnFinishEvent OnFinish = new OnFinishEvent();

    /// <summary>
    /// 큐브제작 큐브 변경 등장
    /// </summary>
    public void OnInit(ConsumeGrade grade)
    {
        for (int i = 0; i < _cubePieces.Count; i++)
        {
            // Example: a consumed grade with value 2 tints every piece with _colors[3].
            _cubePieces[i].color = _colors[(int) grade + 1];
        }
    }
    
    /// <summary>
    /// 큐브제작 큐브 변경 등장
    /// </summary>
    public void OnShow(ConsumeGrade grade, int amountLevel)
    {
        _grade = grade;
        _blackBack.SetActive(false);
        _count = 0;
        var consumeElixirInfos = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos;
        var consumeGradeList = new List<ConsumeGrade>();
        _selectColors.Clear();
        for (int i = 0; i < consumeElixirInfos.Count; i++)
        {
            // A grade counts only if its row matches the level and has a positive probability, so
            // the list follows the table's row order.
            if (consumeElixirInfos[i].Level == amountLevel && consumeElixirInfos[i].Probability > 0)
            {
                //_colors를 등급이 증가한 순서대로 배열하였기 때문에 같은 순서로 Index를 되돌려 받았음
                var index = (int)consumeElixirInfos[i].Grade;
                _selectColors.Add(_colors[index]);
                consumeGradeList.Add(consumeElixirInfos[i].Grade);
            }
        }

        if (_probablityCubeList != null)
            _probablityCubeList.OnSetInfo(consumeGradeList);
        if (consumeGradeList.Exists(x => x == _grade))
            _selectIndex = consumeGradeList.FindIndex(x => x == _grade);
        _lastChangeIndex = GetLastChangeIndex(consumeGradeList);
        // Example: result index 2 and decoy 0 give 0, so the pieces settle on the decoy colour and
        // are later recoloured to the result.
        _firstIndex = _lastChangeIndex > _selectIndex ? _selectIndex : _lastChangeIndex;
        var sequence = DOTween.Sequence();
        sequence.AppendInterval(0.5f);
        sequence.OnComplete(() =>
        {
            _cubeEffectBack.SetActive(true);
            float speed = 0.05f;
            _orgPosition = new List<Vector3>();
            for (int i = 0; i < _cubePieces.Count; i++)
            {
                _orgPosition.Add(_cubePieces[i].transform.localPosition);
                int index = i;
                // Pieces start 0.05 s apart, at colour index 1. The next step uses colour index 2.
                // Both wrap to the number of selected colours.
                OnTween(index, 1 % _selectColors.Count, speed, index * speed).OnComplete(() =>
                {
                    OnTweenComplete(index, 2 % _selectColors.Count, speed);
                });
            }
        });
    }
    /// <summary>
    /// 맨 마지막에 등장할 큐브핍의 Index검색
    /// </summary>
    private int GetLastChangeIndex(List<ConsumeGrade> consumeGradeList)
    {
        // The integer Range excludes its max, so passing Count lets any grade be picked as the
        // decoy. If only the result grade is eligible, its index is returned.
        var result = Random.Range(0, consumeGradeList.Count);
        if (consumeGradeList.Count > 1 && consumeGradeList[result] == _grade)
            return GetLastChangeIndex(consumeGradeList);
        else
            return result;
    }

    /// <summary>
    /// 현재 Index이외의 큐브핍Index 가져오기
    /// </summary>
    private int GetRandomIndex(int min, int max, int discardCount)
    {
        var result = Random.Range(min, max);
        return result == discardCount ? GetRandomIndex(min, max, discardCount) : result;
    }

    /// <summary>
    /// 큐브 색상 변경 및 효과 
    /// </summary>
    public Sequence OnTween(int index, int colorIndex, float speed, float delay)
    {
        // The colour snaps in 0.02 s while the piece moves out to its offset over speed, then it
        // moves back over speed after the given delay.
        Image target = _cubePieces[index];
        var sq = DOTween.Sequence();
        sq.SetDelay(delay);
        sq.Append(target.DOColor(_selectColors[colorIndex], 0.02f).SetEase(Ease.Linear));
        sq.Join(_cubePieces[index].transform.DOLocalMove(_localPosition[index], speed).SetEase(Ease.Linear));
        sq.Append(_cubePieces[index].transform.DOLocalMove(_orgPosition[index], speed).SetEase(Ease.Linear));
        return sq;
    }

    /// <summary>
    /// 큐브핍 변경
    /// </summary>
    private void OnTweenComplete(int index, int colorIndex, float speed)
    {
        // After the last colour the cycle wraps to index 1, not 0 (0 when there is only one colour).
        var colorNextIndex = colorIndex + 1 >= _selectColors.Count ? 1 % _selectColors.Count : colorIndex + 1;
        // The step time grows by a fifth: 0.05, 0.06, 0.072, 0.0864, then 0.10368, which passes
        // 0.1 and starts convergence.
        float nextSpeed = speed + speed / 5;
        if (nextSpeed > 0.1f)
        {
            // A piece already due for _firstIndex stops here and is counted. Any other piece plays
            // one more step and is redirected, so the next call counts it.
            if (colorIndex == _firstIndex)
            {
                _count++;
                if (_count == _cubePieces.Count)
                {
                    for (int i = 0; i < _cubePieces.Count; i++)
                    {
                        OnEndTween(i, 0.12f);
                    }
                }

                return;
            }
            else
            {
                colorNextIndex = _firstIndex;
            }
        }

        // With six pieces at 0.05 s this waits 0.25 s before the step plays.
        var t = (_cubePieces.Count - 1) * speed;
        
        OnTween(index, colorIndex, speed, t).OnComplete(() => 
        {
            OnTweenComplete(index, colorNextIndex, nextSpeed);
        });
    }

    private void OnEndTween(int index, float speed)
    {
        Image target = _cubePieces[index];
        // Whichever of the result and decoy indexes is not _firstIndex, so the pieces show the two
        // colours in index order.
        var changeIndex = _selectIndex == _firstIndex ? _lastChangeIndex : _selectIndex;
        OnTween(index, _firstIndex,  speed, speed * index).OnComplete(() =>
        {
            // The last piece has the largest delay, speed times index, so its completion means
            // every piece has finished.
            if (index == _cubePieces.Count - 1)
            {
                for (int i = 0; i < _cubePieces.Count; i++)
                {
                    int eff = i;
                    // Pieces 0 to 4 take the second colour with 0.22 s staggered delays after 0.5
                    // s, while the last piece only moves out to its offset.
                    if (eff < 5)
                    {
                        OnTween(eff, changeIndex, speed + 0.1f, (speed + 0.1f) * i  + 0.5f).OnComplete(() =>
                        {
                            // Piece 4 carries the largest delay among the recoloured pieces, so it
                            // finishes last.
                            if (eff == 4)
                            {
                                OnCompleteTween();
                            }
                        });
                    }
                    else
                    {
                        var interval = 0.8f;
                        var sq = DOTween.Sequence();
                        sq.SetDelay((speed + 0.1f) * i  + 0.5f);
                        sq.Append(_cubePieces[eff].transform.DOLocalMove(_localPosition[eff], speed + interval).SetEase(Ease.OutBack));
                    }
                }
            }
        });
    }

    private void OnCompleteTween()
    {
        int count = 0;
        // Four when the result came first and the decoy was shown second, so pieces 4 down to 0
        // revert to the result. One when the decoy came first, so pieces from the last down to 2
        // show the result.
        var completeCount = (_selectIndex == _firstIndex ? 4 : 1);
        if (completeCount == 1)
        {
            for (int i = _cubePieces.Count - 1; i > completeCount; i--)
            {
                OnResultShow(i, count, completeCount);
                count++;
            }
        }
        else
        {
            for (int i = completeCount; i >= 0; i--)
            {
                OnResultShow(i, count, completeCount);
                count++;
            }
            //위치를 원 원위치로 가지 못한경우가 발생할수 있기 때문에 강제로 해줌
            float correctionSpeed = 0.05f;
            // In this branch the last piece was moved out in OnEndTween and is not recoloured
            // here, so after 0.8 s it is moved back over 0.05 s.
            int correctionIndex = _cubePieces.Count - 1;
            var sq = DOTween.Sequence()
                .SetDelay(0.8f);
            sq.Append(_cubePieces[correctionIndex].transform.DOLocalMove(_orgPosition[correctionIndex], correctionSpeed).SetEase(Ease.OutBack));
        }
    }
    
    private void OnResultShow(int index, int count, int completeCount)
    {
        Image target = _cubePieces[index];
        var speed = 0.05f;
        // Each call is staggered 0.05 s per count after 0.8 s. OnFinish fires from the call whose
        // count equals completeCount: piece 0 in the four case, piece 4 in the one case.
        OnTween(index, _selectIndex,  speed, count * speed + 0.8f).OnComplete(() =>
        {
            if (count == completeCount)
            {
                OnFinish.Invoke();
            }
        });
    }

    /// <summary>
    /// Greys every piece and shows the black backdrop; OnShow hides that backdrop again.
    /// </summary>
    public void OnReset()
    {
        _cubeEffect.SetActive(false);
        _blackBack.SetActive(true);
        for (int i = 0; i < _cubePieces.Count; i++)
        {
            _cubePieces[i].color = new Color32(73,73,73,255);
        }
    }

    public class OnFinishEvent : UnityEvent {};
}
