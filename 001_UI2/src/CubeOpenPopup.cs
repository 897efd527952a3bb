/*
 * Shows the result of opening a cube. OnSetData plays the open sound, spawns the grade's cube
 * model and one position marker per result, then after 0.1 s builds one hidden element per result.
 * Taps on the background or on an element all go through OnNextOpen, which first plays the cube
 * opening (effects, haptics and the CubeTween), and the tween's completion reveals every element
 * at its marker. Later taps open the elements one by one in list order, and once all are open the
 * next tap raises Close and destroys the popup. _elements, _points and the grade flags are filled
 * in by OnSetData and read by these later steps.
 */
using DG.Tweening;
using Net.WWW.Model;
using System.Collections;
using System.Collections.Generic;
using TapticPlugin;
using Common.StaticInfo;
using Common.Types;
using Effect;
using UI2.Lobby;
using UI2.Lobby.Craft.View;
using UI2.Lobby.Deck;
using UI2.Lobby.Deck.View;
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CubeOpenPopup : PopupController
{
    [SerializeField]
    private GameObject _cubeContainer;

    [SerializeField]
    private GameObject _elementContainer;

    [SerializeField]
    private UI2.Lobby.Common.CubeOpenPopupElement _discElement;

    [SerializeField]
    private UI2.Lobby.Common.CubeOpenPopupElement _capsuleElement;

    [SerializeField]
    private Text _titleField;

    [SerializeField]
    private GameObject _point;

    [SerializeField]
    private Button _background;

    [SerializeField]
    private GameObject _cubeOpenEffectEpic;

    [SerializeField]
    private GameObject _cubeOpenEffectNormal;

    [SerializeField]
    private GameObject _cubeOpenEffectLegendary;

    private List<int> _result;
    private List<GameObject> _points;

    private List<UI2.Lobby.Common.CubeOpenPopupElement> _elements = new List<UI2.Lobby.Common.CubeOpenPopupElement>();

    private bool _isShowCard = false;

    private GameObject _cube;

    private bool isEpic = false;

    private bool isLegendary = false;

    public CloseEvent Close = new CloseEvent();

    public class CloseEvent : UnityEvent { }

    /// <summary>
    /// Every read loads and instantiates a fresh popup from the bundle, so two reads give two
    /// separate popups.
    /// </summary>
    public static CubeOpenPopup Instance
    {
        get
        {
            GameObject go = Instantiate(BundleManager.Load<GameObject>("ui2/common:CubeOpenPopup"));
            CubeOpenPopup popup = go.GetComponent<CubeOpenPopup>();

            return popup;
        }
    }

    private int _craftResultOpenSfxSerial;

    public void OnSetData(ConsumeGrade grade, List<MonsterCapsuleModel> list, string displayTitle = "")
    {
        // IsCraftCube acts as a one-shot flag: when it is set, the result sound is skipped and the
        // flag is cleared, so only the next opening is affected.
        if (!LobbyModel.Instance.IsCraftCube)
        {
            Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CraftResultOpenSfxPath);
        }
        else
        {
            LobbyModel.Instance.IsCraftCube = false;
        }


        // The grade's effect is attached only when the grade has a CubeUIInfos entry and that
        // entry's path is not empty.
        if (StaticInfoManager.Instance.CubeUIInfos.Exist(grade))
        {
            var effectPath = StaticInfoManager.Instance.CubeUIInfos[grade].MakeEffectPathHeader.GetValue();
            if (!effectPath.IsEmpty())
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(transform.Find("Layout").gameObject, effectPath);
            }
        }

        // Turns the two-character sequence backslash-n in the title into a real line break.
        _titleField.text = displayTitle.Replace("\\n", System.Environment.NewLine);

        // Cube Instance
        _cube = Instantiate(BundleManager.Load<GameObject>("ui2/craft:" + grade.ToString()), _cubeContainer.transform, false);
        // The cube prefab above is looked up by the grade's enum name, so each ConsumeGrade used
        // here needs a matching asset under ui2/craft.
        _cube.transform.localPosition = Vector3.zero;
        var cubeEffect = _cube.GetComponent<CubeEffect>();
        if (cubeEffect != null)
            cubeEffect.ShowEffect();

        // Get Point Origin
        _points = new List<GameObject>();

        // One marker is cloned per result next to the template, and element i later moves to the
        // local position of _points[i], so the two lists share indexes.
        var count = list.Count;
        for (int i = 0; i < count; ++i)
        {
            var point = Instantiate(_point, _point.transform.parent.gameObject.transform);
            point.SetActive(true);
            _points.Add(point);
        }

        // Elements are built only after the coroutine's delay, and the background listener is
        // added at that point, so background taps before then do nothing.
        CoroutineManager.StartCoroutine(SetIntaval(list));
    }

    public void OnSetDataDummy(ConsumeGrade grade, List<MonsterCapsuleModel> list, List<MonsterGrade> Grades)
    {
    }

    IEnumerator SetIntaval(List<MonsterCapsuleModel> list)
    {
        yield return new WaitForSeconds(0.1f);

        OnSetElementList(list);
        _background.onClick.AddListener(OnNextOpen);
    }

    IEnumerator SetIntavalDummy(List<MonsterCapsuleModel> list, List<MonsterGrade> grades)
    {
        yield return new WaitForSeconds(0.1f);

        OnSetElementListDummy(list, grades);
        _background.onClick.AddListener(OnNextOpen);
    }

    private void OnSetElementList(List<MonsterCapsuleModel> list)
    {
        var count = list.Count;
        for (int i = 0; i < count; i++)
        {
            var id = list[i].Id;

            GameObject go;
            // Ids below 10000 use the capsule template and all others use the disc template; for
            // example, 9999 gives a capsule and 10000 gives a disc.
            if (id < 10000)
            {
                go = Instantiate(_capsuleElement.gameObject, _elementContainer.transform);
            }
            else
            {
                go = Instantiate(_discElement.gameObject, _elementContainer.transform);
            }

            var element = go.GetComponent<UI2.Lobby.Common.CubeOpenPopupElement>();
            element.OnSetData(id, list[i].Count, _points[i].transform.localPosition, i);

            // The grade flags only ever turn on, so a single Epic or Legendary result in the list
            // is enough to select the stronger cube effect in OnOpenMotion.
            if (element.Grade == MonsterGrade.Epic)
            {
                isEpic = true;
            }
            else if (element.Grade == MonsterGrade.Legendary)
            {
                isLegendary = true;
            }

            // Tapping an element that is already open forwards the tap here, so element taps also
            // advance the sequence.
            element.OnButtonClick += OnNextOpen;

            _elements.Add(element);
        }
    }

    private void OnSetElementListDummy(List<MonsterCapsuleModel> list, List<MonsterGrade> grades)
    {
        var count = list.Count;
        for (int i = 0; i < count; i++)
        {
            var id = list[i].Id;

            GameObject go;
            if (id < 10000)
            {
                go = Instantiate(_capsuleElement.gameObject, _elementContainer.transform);
            }
            else
            {
                go = Instantiate(_discElement.gameObject, _elementContainer.transform);
            }

            var element = go.GetComponent<UI2.Lobby.Common.CubeOpenPopupElement>();
            element.OnSetDataDummy(id, grades[i], list[i].Count, _points[i].transform.localPosition, i);

            if (element.Grade == MonsterGrade.Epic)
            {
                isEpic = true;
            }
            else if (element.Grade == MonsterGrade.Legendary)
            {
                isLegendary = true;
            }

            element.OnButtonClick += OnNextOpen;

            _elements.Add(element);
        }
    }

    /// <summary>
    /// _isShowCard records whether the cube has been opened; the first call only opens the cube.
    /// </summary>
    private void OnNextOpen()
    {
        // If Cube is Not Opend
        if (!_isShowCard)
        {
            _isShowCard = true;
            OnOpenMotion();

            return;
        }
        // If Cube is Opend
        var element = _elements.Find(x => x.IsOn == false);
        if (element == null)
        {
            OnClose();
        }
        else
        {
            element.OnClick();
        }
    }

    private void OnClose()
    {
        // Close listeners run before Destroy, while the popup still exists.
        Close.Invoke();
        Destroy(gameObject);
    }

    private void OnOpenMotion()
    {
        // Tween
        TapticManager.Impact(ImpactFeedback.Heavy);
        // Epic is checked first, so a result set that holds both Epic and Legendary shows the Epic
        // effect.
        if (isEpic)
        {
            if (StaticInfoManager.Instance.SoundInfo != null)
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.OpenCubeEpicSfxPath);
            }
            _cubeOpenEffectEpic.SetActive(true);
        }
        else if (isLegendary)
        {
            if (StaticInfoManager.Instance.SoundInfo != null)
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.OpenCubeEpicSfxPath);
            }
            _cubeOpenEffectLegendary.SetActive(true);
        }
        else
        {
            Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.OpenCubeSfxPath);
            _cubeOpenEffectNormal.SetActive(true);
        }

        var tween = _cube.GetComponent<CubeTween>();
        // Elements are revealed only when the cube tween raises OnOpen; the listener is added
        // before the tween starts, so even an immediate OnOpen reaches it.
        tween.OnOpen.AddListener(() =>
        {
            OnShowElements();
        });

        tween.Init();
        tween.OnOpenTween();

        _titleField.gameObject.SetActive(false);
    }

    /// <summary>
    /// Makes every element visible, and each element's OnShow then runs its own move to its marker.
    /// </summary>
    private void OnShowElements()
    {
        var count = _elements.Count;
        for (int i = 0; i < count; i++)
        {
            _elements[i].OnShow();
        }
    }
}
