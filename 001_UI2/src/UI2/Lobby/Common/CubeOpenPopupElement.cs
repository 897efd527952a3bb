/*
 * Drives one result card inside the cube opening popup. OnSetData clones the card view, works out
 * whether the card is new and stores the target position. OnShow moves the card to that position,
 * and the first OnClick plays a grade-specific punch tween that ends in OnShowCard. OnShowCard
 * reveals the name, count and card, plays the grade's effect, sound and haptic, fades the cover,
 * and for new cards opens the new-card display. A click on a card that is already open is handed
 * to OnButtonClick.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UI2.Lobby.Deck.View;
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TapticPlugin;
using Common.Types;
using Common.StaticInfo;
using UI2.Lobby.Deck;
using Effect;

namespace UI2.Lobby.Common
{
    public class CubeOpenPopupElement : MonoBehaviour
    {
        [SerializeField]
        private Element _element;

        [SerializeField]
        private Text _nameText;

        [SerializeField]
        private Text _countText;

        [SerializeField]
        private Image _hide;

        [SerializeField]
        private GameObject _elementContainer;

        [SerializeField]
        private GameObject _openEffectNormal;

        [SerializeField]
        private GameObject _openEffectEpic;

        [SerializeField]
        private GameObject _openEffectLegendary;

        private Button button;

        /// <summary>
        /// True once the card has been clicked open; the popup uses it to find the next card to
        /// open.
        /// </summary>
        public bool IsOn => _isOn;

        private bool _isOn = false;

        private bool _isNew;

        private int _id;

        private int _index;

        private Vector3 _pos;

        private MonsterGrade _grade;

        public MonsterGrade Grade => _grade;

        /// <summary>
        /// Invoked directly when an open card is clicked again, so a subscriber has to be attached
        /// before that happens.
        /// </summary>
        public Action OnButtonClick;

        void Start()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnClick);

            _nameText.gameObject.SetActive(false);
            _countText.gameObject.SetActive(false);
        }

        public void OnClick()
        {
            if (_isOn)
            {
                OnButtonClick();
                return;
            }

            _isOn = true;
            // Moves the card to the end of its parent's children so it is drawn above the others
            // while it grows.
            transform.SetAsLastSibling();

            // Epic scales to 1.4 and then shakes, Legendary scales to 1.7 with a longer and
            // stronger shake, and all other grades only scale to 1.4; each path ends in
            // OnShowCard.
            if (_grade == MonsterGrade.Epic)
            {
                var s = DOTween.Sequence();
                s.Append(transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.12f).SetEase(Ease.OutExpo));
                s.Append(transform.DOShakePosition(0.1f, 20, 30, 200, true));
                s.OnComplete(() =>
                {
                    OnShowCard();
                });
            }
            else if (_grade == MonsterGrade.Legendary)
            {
                var s = DOTween.Sequence();
                s.Append(transform.DOScale(new Vector3(1.7f, 1.7f, 1.7f), 0.12f).SetEase(Ease.InOutBounce));
                s.Append(transform.DOShakePosition(0.2f, 50, 50, 300, true));
                s.OnComplete(() =>
                {
                    OnShowCard();
                });
            }
            else
            {
                var s = DOTween.Sequence();
                s.Append(transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.12f).SetEase(Ease.OutExpo));
                s.OnComplete(() =>
                {
                    OnShowCard();
                });
            }
        }

        private void OnShowCard()
        {
            _element.gameObject.SetActive(true);
            _nameText.gameObject.SetActive(true);
            _countText.gameObject.SetActive(true);

            // Open Effect
            if (_grade == MonsterGrade.Epic)
            {
                TapticManager.Impact(ImpactFeedback.Heavy);

                _openEffectEpic.gameObject.SetActive(true);

                if (StaticInfoManager.Instance.SoundInfo != null)
                {
                    Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.OpenCardEpicSfxPath);
                }
            }
            else if (_grade == MonsterGrade.Legendary)
            {
                TapticManager.Impact(ImpactFeedback.Heavy);

                _openEffectLegendary.gameObject.SetActive(true);

                if (StaticInfoManager.Instance.SoundInfo != null)
                {
                    Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.OpenCardEpicSfxPath);
                }
            }
            else
            {
                TapticManager.Impact(ImpactFeedback.Light);

                _openEffectNormal.gameObject.SetActive(true);

                if (StaticInfoManager.Instance.SoundInfo != null)
                {
                    Utility.SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.OpenCardSfxPath);
                }
            }

            var s = DOTween.Sequence();
            s.Append(transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.02f).SetEase(Ease.Linear));
            // After a 0.02 s shrink to 0.8, the cover image goes fully transparent at once, and
            // only after that does a new card open the new-card display.
            s.Append(_hide.DOFade(0, 0));
            s.OnComplete(() =>
            {
                if (_isNew)
                {
                    NewMonsterOrDisk.Instance.OnShow(_id);
                }
            });
        }




        public void OnSetData(int id, int count, Vector3 pos, int index)
        {
            _id = id;

            // _element starts as the template and is replaced by its clone, so the later
            // activation in OnShowCard acts on the clone, which stays hidden until then.
            GameObject go = Instantiate(_element.gameObject, _elementContainer.transform, false);
            _element = go.GetComponent<Element>();
            _element.OnSetData(id);

            var elementModel = DeckModel.Instance.GetElementModel(_id);
            // A card counts as new when its level is 0, or when its level is 1 and its held count
            // equals this result's count; for example, level 1 holding 3 after receiving 3 is new,
            // while holding 5 is not.
            _isNew = elementModel.Level == 0 || (elementModel.Level == 1 && elementModel.Count == count);

            // take new card
            if (LobbyModel.Instance.TakeNewCard.Contains(id))
            {
                // Ids in the lobby's new-card list count as new regardless of level and also get
                // the new mark.
                _element.OnShowNewMark();
                _isNew = true;
            }

            go.SetActive(false);
                
            _nameText.text = _element.Info.NameStr;
            _countText.text = "x" + count.ToString();

            // The grade comes from the card's info and decides both the reveal tween and the
            // effects.
            _grade = _element.Info.Grade;

            _pos = pos;

            _index = index;
        }

        public void OnSetDataDummy(int id, MonsterGrade grade, int count, Vector3 pos, int index)
        {
            GameObject go = Instantiate(_element.gameObject, _elementContainer.transform, false);
            _element = go.GetComponent<Element>();
            _element.OnSetDataDummy(id, grade);

            go.SetActive(false);

            _nameText.text = "테스트";
            _countText.text = "x" + 2;

            _grade = _element.Info.Grade;

            _pos = pos;

            _index = index;
        }

        public void OnShow()
        {
            gameObject.SetActive(true);

            var s = DOTween.Sequence();
            // Moves from its spawn point to the marker position while shrinking to 0.8, both over
            // 0.3 s.
            s.Append(transform.DOLocalMove(_pos, 0.3f).SetEase(Ease.OutCubic));
            s.Join(transform.DOScale(0.8f, 0.3f).SetEase(Ease.OutCubic));
        }
    }
}
