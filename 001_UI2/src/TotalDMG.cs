/*
 * Shows a running damage total as a row of digit sprites and forwards each hit to the hit-motion
 * and shot-grade components on the same object. OnAddMaxHp must run before the first
 * OnSetAddValue, because it caches both components and gives them the summed maximum HP.
 * OnHaveDoneAllDamage only clears the total, while OnReset hides the digits later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TotalDMG : MonoBehaviour
{
    [SerializeField] private List<Image> _damageNums;

    private int _delta;
    private DamageHitMotion _damageHitMotion;
    private ShotGradeInfo _shotGradeInfo;

    private float _maxHp;

    private LoadAllSprite _loadAllSprite = new LoadAllSprite();
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < _damageNums.Count; i++)
        {
            _damageNums[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each call adds to the stored maximum and re-inits both components with the new sum.
    /// </summary>
    public void OnAddMaxHp(float hp)
    {
        if(_damageHitMotion == null)
            _damageHitMotion = GetComponent<DamageHitMotion>();

        if (_shotGradeInfo == null)
            _shotGradeInfo = GetComponent<ShotGradeInfo>();

        _maxHp += hp;
        _damageHitMotion.Init(_maxHp);
        _shotGradeInfo.Init(_maxHp);
    }

    public void OnSetAddValue(int delta)
    {
        // Zero or negative hits are ignored and change neither the total nor the display.
        if (delta <= 0)
            return;

        _delta += delta;
        for(int i = 0; i < _damageNums.Count; ++i)
        {
            _damageNums[i].gameObject.SetActive(false);
        }

        // A total of 1250 yields '1','2','5','0', which fill images 0 to 3 with
        // "InGameAtlas_red_num1" and so on.
        char[] result = _delta.ToString().ToCharArray();

        for (int i = 0; i < result.Length; i++)
        {
            _damageNums[i].gameObject.SetActive(true);
            _damageNums[i].sprite = _loadAllSprite.GetUIAtlas("InGameAtlas_red_num" + result[i].ToString());
        }

        // The motion receives this hit alone, while the grade display receives the running total.
        _damageHitMotion.HitMotion(delta);
        _shotGradeInfo.OnShow(_delta);
    }

    public void OnHaveDoneAllDamage()
    {
        // The digits stay on screen, so the next hit starts a new total from zero.
        _delta = 0;
    }

    public void OnReset()
    {
        CoroutineManager.StartCoroutine(OnHide());
    }

    IEnumerator OnHide()
    {
        // The 0.8-second wait keeps the last total readable before the digits and grade hide.
        yield return new WaitForSeconds(0.8f);

        for (int i = 0; i < _damageNums.Count; i++)
        {
            _damageNums[i].gameObject.SetActive(false);
        }

        _shotGradeInfo.OnHide();
    }
}
