/*
 * Plays lobby reward animations on a canvas. The main one is a burst of currency or XP icons that
 * scatter from a point and then fly into a temporary copy of the matching counter; a star and a
 * cube also fly between fixed UI spots. Show hides the real counter behind a clone that shows the
 * previous amount, and schedules each icon after a staggered delay. The last icon's delay starts
 * AniMoveTargetPosAni, whose tweens destroy the icons and start the count-up coroutine on the
 * clone. They then destroy the clone and reveal the real counter again.
 */
using Events;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UI2.Lobby;
using UnityEngine.UI;
using Effect;
using Common.StaticInfo;
using Utility;

public class GetRewardMotion : PopupController {
    public enum Type {
        Xp,
        Gold,
        Elixir,
        Jewel,
        EmptyCube,
    }

    [SerializeField] private RectTransform _gemGiftButtonPos;

    [SerializeField] private GameObject _winRewardStar;
    [SerializeField] private GameObject _gold;
    [SerializeField] private GameObject _elixir;
    [SerializeField] private GameObject _Jewel;
    [SerializeField] private GameObject _xp;

    [SerializeField] private GameObject _fightButton;
    [SerializeField] private GameObject _craftButton;

    private List<Image> _icons = new List<Image>();

    /// <summary>
    /// Found lazily by scene object name, and GameObject.Find only sees active objects, so that
    /// object must be active on first access. OnInit, and so the event registration that OnDestroy
    /// undoes, runs only from this getter.
    /// </summary>
    private static GetRewardMotion _Instance;
    public static GetRewardMotion Instance {
        get {
            if(_Instance == null) {
                var go = GameObject.Find("GetRewardMotion");
                _Instance = go.GetComponent<GetRewardMotion>();
                _Instance.OnInit();
            }

            return _Instance;
        }
    }

    private void OnInit() {
        EventSystem.Instance.Register(this);
    }

    public void OnDestroy() {
        EventSystem.Instance.Unregister(this);
    }

    /// <summary>
    /// fromPos is a world point unless isLocalPosition is true, in which case it is a local
    /// position under this object. count icons are spawned, and duration sets the length of both
    /// the scatter and the fly phase.
    /// </summary>
    public void Show(Vector3 fromPos,Type type, float duration, int count = 10, bool isLocalPosition = false) {
        OnSetOrder();

        var icons = new List<GameObject>();
        var targetObj = _gold;
        var range = new Vector2(30f, 150f);
        var distance = Random.Range(range.x, range.y);
        var angle = 20f;
        var assetName = string.Empty;
        var value = 0;
        var nextValue = 0;

        switch(type) {
            case Type.Gold:
                assetName = "ui2/common:GoldAni";
                range = new Vector2(30f, 150f);
                value = LobbyModel.Instance.PrevNumericPlayerInfo.Gold;
                nextValue = LobbyModel.Instance.NumericPlayerInfo.Gold;
                break;
            case Type.Jewel:
                assetName = "ui2/common:JewelAni";
                range = new Vector2(30f, 150f);
                targetObj = _Jewel;
                value = LobbyModel.Instance.PrevNumericPlayerInfo.Jewel;
                nextValue = LobbyModel.Instance.NumericPlayerInfo.Jewel;
                break;
            case Type.Xp:
                assetName = "ui2/common:XpAni";
                targetObj = _xp;
                range = new Vector2(10f, 20f);
                value = LobbyModel.Instance.PrevNumericPlayerInfo.Exp;
                nextValue = LobbyModel.Instance.NumericPlayerInfo.Exp;
                break;
            case Type.Elixir:
                assetName = "ui2/common:ElixirAni";
                targetObj = _elixir;
                value = LobbyModel.Instance.PrevNumericPlayerInfo.Elixir;
                nextValue = LobbyModel.Instance.NumericPlayerInfo.Elixir;
                range = new Vector2(30f, 150f);
                break;
        }

        // The clone stands in for the counter while icons land and starts at the previous amount.
        // The original is hidden so only one copy shows until the last icon's tween reveals it.
        var targetClone = Instantiate(targetObj, this.gameObject.transform);
        var target_pos = Camera.main.WorldToScreenPoint(targetObj.transform.position);
        target_pos.z = 0f;
        targetClone.transform.position = target_pos;
        targetClone.transform.Find("TextField").GetComponent<Text>().text = value.ToString();
        targetObj.gameObject.SetActive(false);

        for (int i = 0; i < count; ++i) {
            distance = Random.Range(range.x, range.y);
            var image = Instantiate(BundleManager.Load<GameObject>(assetName), this.transform);

            if(type == Type.Gold) {
                image.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(-100f, 100f)); 
            }

            image.SetActive(false);
            
            if(!isLocalPosition) {
                image.transform.position = Camera.main.WorldToScreenPoint(fromPos);
            }else {
                image.transform.localPosition = fromPos;
            }

            // Scatter point around the spawn point. Mathf.Cos and Sin take radians, so each icon
            // is 20 radians further round: for i = 1 and distance 100 the offset is about (40.8,
            // 91.3).
            var pos = Vector3.one;
            pos.x = distance * Mathf.Cos(i * angle) + image.transform.localPosition.x;
            pos.y = distance * Mathf.Sin(i * angle) + image.transform.localPosition.y;

            var o = i;

            var seq = DOTween.Sequence();
            // Icons appear 0.03 s apart, so with 10 icons the last one starts at 0.27 s.
            seq.AppendInterval(i * 0.03f);
            seq.OnComplete(() => {
                image.SetActive(true);

                var move_seq = DOTween.Sequence();

                move_seq
                    .Append(image.transform.DOLocalMove(pos, duration).SetEase(Ease.OutBack))
                    .Join(image.transform.DOScale(Random.Range(1.2f, 1.8f), duration / 3f).SetEase(Ease.OutBack));

                // icons.Count is read when the callback runs, after the loop has filled the list,
                // so only the last-delayed icon starts the fly-to-counter phase.
                if(o == icons.Count - 1) {
                    AniMoveTargetPosAni(icons, duration, targetClone, targetObj, value, nextValue);
                }
            });

            icons.Add(image);
        }
    }

    /// <summary>
    /// Each icon waits duration plus 0.02 s per index, long enough for its scatter move to end. It
    /// then flies to the clone's Icon child and shrinks to nothing, and the clone pulses to 0.75
    /// and back, so the counter pulses once per arriving icon.
    /// </summary>
    private void AniMoveTargetPosAni(List<GameObject> icons,float duration, GameObject target, GameObject orgTarget, int value, int nextValue) {
        var targetEndPos = target.transform.Find("Icon").gameObject.transform.position;

        for(int i = 0; i < icons.Count; ++i) {
            var seq = DOTween.Sequence();

            var o = i;
            var icon = icons[i];

            icon.transform.SetAsLastSibling();
            seq
                .SetDelay(duration + i * 0.02f)
                .Append(icon.transform.DOMove(targetEndPos, duration).SetEase(Ease.InExpo))
                .Append(icon.transform.DOScale(Vector3.zero, duration / 3f).SetEase(Ease.OutBack))
                .Append(target.transform.DOScale(0.75f, 0.02f).SetEase(Ease.Linear))
                .Append(target.transform.DOScale(1f, 0.005f).SetEase(Ease.Linear));

            seq.OnComplete(() => {
                Destroy(icon);

                // The highest index finishes last, so the clone is removed and the real counter
                // shown only after every icon has landed; the first arrival starts the count-up.
                if(o == icons.Count - 1) {
                    Destroy(target);
                    orgTarget.gameObject.SetActive(true);
                }

                if(o == 0) {
                    var textField = target.transform.Find("TextField").GetComponent<Text>();
                    CoroutineManager.StartCoroutine(OnShowCount(textField, value, nextValue));
                }
            });
        }
    }
    
    /// <summary>
    /// Plays the upgrade sound and five XP icons from a fixed local point. After 1.3 s it opens the
    /// level-up popup if the lobby flag is set, clearing the flag first so the popup opens once per
    /// level-up.
    /// </summary>
    public void LevelUpXpShow() {
        SingletonMonoBehaviour<Effect.EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.UpgradeRewardSfxPath);
        Instance.Show(new Vector3(-288f, -466f, 0f), Type.Xp, 0.5f, 5, true);

        var seq = DOTween.Sequence();
        seq.AppendInterval(1.3f);
        seq.OnComplete(() => {
            if(LobbyModel.Instance.IsPlayerLevelUp == true) {
                LobbyModel.Instance.IsPlayerLevelUp = false;
                PlayerLevelUp.Instance.OnShow(LobbyModel.Instance.NumericPlayerInfo.Level);
            }
        });
    }

    /// <summary>
    /// After 1.5 s plays the quest sound and shows the star; its move starts only when the star's
    /// own animation reports it has finished.
    /// </summary>
    public void OnShowStar(Vector3 toPsition) {
        var seq = DOTween.Sequence();
        seq.AppendInterval(1.5f);
        seq.OnComplete(() => {
            SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.BattleQuestSfxPath);
            _winRewardStar.SetActive(true);
            _winRewardStar.GetComponent<UI2.Common.AnimationController>().OnAnimationFinish.AddListener(() => {
                OnMoveStar(toPsition);
            });
        });
    }

    /// <summary>
    /// Flies the star to a world point converted to screen coordinates and halves its size. It then
    /// restores the saved local position and scale and hides the star, so the next call starts from
    /// the same state.
    /// </summary>
    private void OnMoveStar(Vector3 toPsition) {
        var orgPos = _winRewardStar.transform.localPosition;
        toPsition = Camera.main.WorldToScreenPoint(toPsition);

        var seq = DOTween.Sequence();
        seq.SetDelay(0.2f);
        seq
        .Append(_winRewardStar.transform.DOMove(toPsition, 0.4f).SetEase(Ease.InBack))
        .Append(_winRewardStar.transform.DOScale(new Vector3(0.5f, 0.5f, 0f), 0.2f).SetEase(Ease.Linear));
            
        seq.OnComplete(() => {
            _winRewardStar.transform.localPosition = orgPos;
            _winRewardStar.transform.localScale = Vector3.one;
            _winRewardStar.SetActive(false);
        });
    }

    /// <summary>
    /// Spawns a cube at the fight button and grows it while moving it to this object's local
    /// origin, then holds 0.2 s. It flies to the craft button and shrinks; the run takes 1.4 s in
    /// all before the cube is destroyed.
    /// </summary>
    public void OnShowEmpty() {
        var cube = Instantiate(BundleManager.Load<GameObject>("ui2/common:EmptyCube"), this.transform);
        cube.transform.position = Camera.main.WorldToScreenPoint(_fightButton.transform.position);
        cube.transform.localScale = Vector3.zero;

        var seq = DOTween.Sequence();
        seq.AppendInterval(0.1f);
        seq
            .Append(cube.transform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.InBack))
            .Join(cube.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.Linear));

        seq.AppendInterval(0.2f);

        seq.Append(cube.transform.DOMove(Camera.main.WorldToScreenPoint(_craftButton.transform.position), 0.4f).SetEase(Ease.InCirc));

        seq.Append(cube.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.Linear));
        seq.OnComplete(() => {
            Destroy(cube);
        });
    }

    private Image OnAddIcon() {
        var icon = new GameObject("icon");
        icon.transform.SetParent(this.transform);
        
        var newIcon = icon.AddComponent<Image>();
        _icons.Add(newIcon);
        
        return newIcon;
    }

    /// <summary>
    /// Counts the text up by 2 about every 0.01 s, for at most 0.5 s of game time, starting from
    /// the previous amount. It stops early once the running value equals toCount or the clone's
    /// text has been destroyed, which Unity reports as null. From 100 the text reads 102, 104, 106
    /// and so on.
    /// </summary>
    private IEnumerator OnShowCount(Text textField, int currentCount, int toCount) {
        yield return new WaitForSeconds(0.01f);

        var coin_duration = Time.time + 0.5f;

        while(Time.time < coin_duration) {
            currentCount += 2;
            if(currentCount == toCount || textField == null) {
                break;
            }

            textField.text = currentCount.ToString();

            yield return new WaitForSeconds(0.01f);
        }
    }
}
