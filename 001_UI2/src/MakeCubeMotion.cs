/*
 * Runs the cube-crafting result animation. OnShow stores the consumed and result grades, shows the
 * consumed grade's sprite, spawns its big-cube prefab and plays a sound. OnMotionComplet fires
 * OnComplet at once when the grades match. When they differ, it waits one second and then shows a
 * title and a tap button. Tapping hands over to MakeCubeWhite, whose OnFinish triggers a light
 * flash and then OnComplet. OnShow must run first because the later steps read the fields it sets,
 * and OnHide tears the instance down and resets the flash image.
 */
using System.Linq;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using DG.Tweening;
using Effect;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utility;

/// <summary>
/// 큐브 확률형 모션
/// </summary>
public class MakeCubeMotion : MonoBehaviour
{
    [SerializeField] private Image _cube;
    /// <summary>
    /// Piece-cycling animation, used only when the result grade differs from the consumed one.
    /// </summary>
    [SerializeField] private MakeCubeWhite _makeCubeWhite;
    [SerializeField] private GameObject _bigCubeContainer;
    [SerializeField] private Button _button;
    [SerializeField] private Image _lightBackground;
    [SerializeField] private GameObject _title;
    [SerializeField] private GameObject _backgroundEffect;
    
    /// <summary>
    /// Spawned anew in each OnShow and destroyed either on the tap in PlayCubeMotion or in OnHide.
    /// </summary>
    private GameObject _bigCube;
    /// <summary>
    /// Result grade, passed on to MakeCubeWhite as the grade the pieces finally settle on.
    /// </summary>
    private ConsumeGrade _grade;
    /// <summary>
    /// Grade that was spent; it picks the sprite, the prefab and the colour in
    /// MakeCubeWhite.OnInit.
    /// </summary>
    private ConsumeGrade _consumeGrade;
    private int _consumeElixirLevel;
    /// <summary>
    /// Chooses between finishing right away and running the tap-driven change sequence.
    /// </summary>
    private bool _isChange;
    public OnCompletEvent OnComplet = new OnCompletEvent();

    /// <summary>
    /// 큐브제작 큐브 등장
    /// </summary>
    public void OnShow(ConsumeGrade consumeGrade, ConsumeGrade resultGrade, int consumeElixirLevel)
    {
        gameObject.SetActive(true);
        // For example, consuming one grade and receiving the same grade gives false, so the whole
        // change sequence is skipped.
        _isChange = consumeGrade != resultGrade;
        _grade = resultGrade;
        _consumeGrade = consumeGrade;
        _consumeElixirLevel = consumeElixirLevel;
        // Both the atlas key and the bundle path are built from the enum's name, so each
        // ConsumeGrade needs a matching sprite and prefab.
        _cube.sprite = LoadAllSprite.Instance.GetCraftUIAtlas("CraftAtlas_Cube_"+_consumeGrade);
        // worldPositionStays is false, so the prefab keeps its local layout under the container
        // before being centred.
        _bigCube = Instantiate(BundleManager.Load<GameObject>("ui2/craft:" + _consumeGrade), _bigCubeContainer.transform, false);
        _bigCube.transform.localPosition = Vector3.zero;
        _bigCube.GetComponent<CubeTween>().Init();
        EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.MakeCubeSfxPath);
    }
    
    /// <summary>
    /// 스킬업과 유사한 라이트 모션시 사운드 플레이
    /// </summary>
    public void OnLightAniStart()
    {
        EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CraftResultOpenSfxPath);
    }

    /// <summary>
    /// 모션이 끝나면 OnShow함수에서 받았던 매개변수로 함수 호출
    /// </summary>
    public void OnMotionComplet()
    {
        // The background effect appears only for a grade change; OnHide switches it off again.
        _backgroundEffect.SetActive(_isChange);
        if (_isChange)
        {
            var sequence = DOTween.Sequence();
            // The empty one-second interval acts as a timer, so the change motion starts one
            // second after this call.
            sequence.AppendInterval(1f);
            sequence.OnComplete(() =>
            {
                OnChangeCubeMotion();
            });
        }
        else
        {
            OnComplet.Invoke();
        }
    }
    
    /// <summary>
    /// 큐브 변경시 확률형 모션
    /// </summary>
    private void OnChangeCubeMotion()
    {
        EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CraftResultRandomInfoSfxPath);
        _title.SetActive(true);
        _bigCube.GetComponent<CubeTween>().OnStartMotion();
        _makeCubeWhite.OnInit(_consumeGrade);
        _button.gameObject.SetActive(true);
        // This listener is removed on the first press in PlayCubeMotion, so it fires once per run.
        _button.onClick.AddListener(PlayCubeMotion);
    }

    /// <summary>
    /// 큐브 변경시 확률형 모션 플레이
    /// </summary>
    private void PlayCubeMotion()
    {
        // Removing the listener first means later taps on the button do nothing until
        // OnChangeCubeMotion adds it again.
        _button.onClick.RemoveListener(PlayCubeMotion);
        Destroy(_bigCube.gameObject);
        EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CraftResultRandomSfxPath);
        _makeCubeWhite.gameObject.SetActive(true);
        _makeCubeWhite.OnShow(_grade, _consumeElixirLevel);
        // This handler clears every OnFinish listener, itself included, once it runs, so the next
        // run attaches only its own handler.
        _makeCubeWhite.OnFinish.AddListener(() =>
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.ChangeCubeSfxPath);
            var colorTween = DOTween.Sequence();
            colorTween.AppendInterval(0.5f);
            // A zero-duration fade makes the flash opaque after the 0.5 s wait, while the joined
            // scale grows it to ten times over 0.8 s. OnComplet therefore fires about 1.3 s after
            // OnFinish.
            colorTween.Append(_lightBackground.DOFade(1f, 0f));
            colorTween.Join(_lightBackground.gameObject.transform.DOScale(Vector3.one * 10, 0.8f).SetEase(Ease.InBack));
            colorTween.OnComplete(() =>
            {
                OnComplet.Invoke();
            });
            _makeCubeWhite.OnFinish.RemoveAllListeners();
        });
        _button.gameObject.SetActive(false);
    }

    /// <summary>
    /// 큐브 종료
    /// </summary>
    public void OnHide()
    {
        // Unity's overloaded null check also treats a cube already destroyed in PlayCubeMotion as
        // null.
        if (_bigCube != null)
            Destroy(_bigCube.gameObject);
        if (_makeCubeWhite.gameObject != null)
            _makeCubeWhite.gameObject.SetActive(false);
        if (_title.gameObject != null)
            _title.SetActive(false);
        if (_title.gameObject != null)
            _backgroundEffect.SetActive(false);
        gameObject.SetActive(false);
        // Zero-duration tweens return the flash image to transparent and unit scale, ready for the
        // next OnShow.
        var initTween = DOTween.Sequence();
        initTween.Append(_lightBackground.DOFade(0f, 0f));
        initTween.Append(_lightBackground.gameObject.transform.DOScale(Vector3.one, 0f));
    }

    public class OnCompletEvent : UnityEvent {};
}
