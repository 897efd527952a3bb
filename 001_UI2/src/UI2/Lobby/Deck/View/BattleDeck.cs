/*
 * Shows the battle deck: a fixed list of Element slots numbered from 1, one button per saved deck
 * for switching, and a fading warning about how many small monsters the deck holds. OnInit clones
 * the deck buttons from MyInfo and then calls OnSetDeck. OnSetDeck fills each slot from the
 * current deck's SlotData, highlights the selected deck button, sets the summoner background and
 * counts the small monsters. Slot clicks are raised through OnButtonClick with the slot index and
 * id, and deck-button clicks through OnChangeIndex with the deck number. OnSetDeck needs OnInit to
 * have run first, because it walks the buttons that OnInit creates.
 */
using Common.StaticData.Actor;
using System;
using System.Collections;
using System.Collections.Generic;
using DynamicInfo;
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Common.Types;

namespace UI2.Lobby.Deck.View
{
    public class BattleDeck : MonoBehaviour
    {
        /// <summary>
        /// Slot elements in scene order; Awake gives each one Index i + 1, so the first is slot 1.
        /// </summary>
        [SerializeField]
        private List<Element> _lists;

        [SerializeField]
        private RawImage _summonerBackground;

        [SerializeField]
        private UIButton _indexButton;

        [SerializeField]
        private CanvasGroup _deckWarningGroup;
        [SerializeField]
        private Image _zeroWarningBg;
        [SerializeField]
        private Image _oneWarningBg;

        /// <summary>
        /// Handle of the running warning coroutine, kept so the next CalcWarning can stop it.
        /// </summary>
        private YieldInstruction _warningRoutine;
        private bool _isShowMiniView;

        public List<Element> Lists { get { return _lists; } }

        public Action<int, int> OnButtonClick;

        public OnChangeIndexEvent OnChangeIndex = new OnChangeIndexEvent();

        private List<UIButton> _indexButtons;

        public Dictionary<int, int> SlotData { get { return _slotData; } }

        /// <summary>
        /// Maps slot index to card id for the deck in use; each OnSetDeck replaces it with the
        /// current deck's map.
        /// </summary>
        private Dictionary<int, int> _slotData;

        private void Awake()
        {
            for (int i = 0; i < _lists.Count; i++)
            {
                _lists[i].Index = i + 1;
                _lists[i].OnButtonClick += ButtonClick;
            }
        }

        private void OnDestroy()
        {
            CoroutineManager.StopCoroutine(_warningRoutine);
        }

        public void OnUpInfo(List<ElementModel> updateElements)
        {
            for (int i = 0; i < updateElements.Count; i++)
            {
                // Matches on Info.Id; ids not shown in any slot are skipped.
                Element element = _lists.Find(x => x.Info.Id == updateElements[i].Id);
                if (element != null)
                {
                    element.OnUpdate(updateElements[i], false, false);
                }
            }
        }

        public void OnInit()
        {
            // One button per saved deck is cloned next to the _indexButton template. Each stores
            // its DeckNo in IntData, which OnSetDeck compares with CurrentUsingDeck to choose the
            // highlight.
            _indexButtons = new List<UIButton>();

            int lenght = MyInfo.Instance.DeckInfoModel.DeckList.Count;

            for (int i = 0; i < lenght; i++)
            {
                int index = MyInfo.Instance.DeckInfoModel.DeckList[i].DeckNo;
                GameObject button = Instantiate(_indexButton.gameObject, _indexButton.gameObject.transform.parent.gameObject.transform);
                button.SetActive(true);
                button.transform.Find("Text").GetComponent<Text>().text = index.ToString();

                UIButton uiButton = button.GetComponent<UIButton>();
                uiButton.SelectObj = button.transform.Find("Select").gameObject;
                uiButton.IntData = index;
                uiButton.onClick.AddListener(() => {
                    // index is a new local in each iteration, so every button raises its own deck
                    // number.
                    OnChangeIndex.Invoke(index);
                });
                _indexButtons.Add(uiButton);
            }

            OnSetDeck();
        }

        public void OnSetDeck()
        {
            _slotData = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData;

            int deckIndex = MyInfo.Instance.DeckInfoModel.CurrentUsingDeck;
            for (int i = 0; i < _indexButtons.Count; i++)
            {
                if (_indexButtons[i].IntData == deckIndex)
                {
                    _indexButtons[i].OnSelected();
                }
                else
                {
                    _indexButtons[i].OnDeselect();
                }
            }

            int smallCount = 0;
            // Reads keys 1 to Count, so SlotData must use consecutive keys starting at 1. For
            // example, a Count of 5 reads keys 1 to 5, and a key with no matching slot is skipped.
            for (int i = 1; i <= _slotData.Count; i++)
            {
                int dataId = _slotData[i];

                Element element = _lists.Find(x => x.Index == i);
                if (element == null)
                {
                    continue;
                }
                element.OnSetData(dataId);

                if(element.Info.Type == ElementType.Summoner)
                {
                    // The texture name is built from the summoner card's id.
                    _summonerBackground.texture =
                        LoadAllSprite.Instance.GetSummonerTexture($"Summoner_background_{element.Id}");
                }

                if(element.Info.Type != ElementType.Monsetr)
                {
                    continue;
                }

                // For a monster slot, dataId must be an ActorInfos key.
                ActorInfo actorInfo = global::Common.StaticInfo.StaticInfoManager.Instance.ActorInfos[dataId];
                if (actorInfo.PusingInfo.SizeType == SizeType.Small)
                {
                    smallCount++;
                }
            }

            CalcWarning(smallCount);
        }

        /// <summary>
        /// Stops any running warning and hides it, then starts a new one only when smallCount is 0
        /// or 1. For example, a count of 2 returns with the warning hidden.
        /// </summary>
        private void CalcWarning(int smallCount)
        {
            if (_warningRoutine != null)
            {
                CoroutineManager.StopCoroutine(_warningRoutine);
                _deckWarningGroup.alpha = 0;
            }

            if (smallCount > 1)
            {
                return;
            }
            _warningRoutine = CoroutineManager.StartCoroutine(ShowWarning(smallCount));
        }

        private const float WAIT_DURATION = 1f;
        private const float FADE_DURAION = 1f;

        /// <summary>
        /// Shows the background for zero or for one small monster, then loops: fade in over
        /// FADE_DURAION, hold for WAIT_DURATION, fade out, hold again, repeat. It ends only when
        /// stopped through CalcWarning or OnDestroy.
        /// </summary>
        private IEnumerator ShowWarning(int smallCount)
        {
            _deckWarningGroup.alpha = 0;
            _zeroWarningBg.gameObject.SetActive(smallCount == 0);
            _oneWarningBg.gameObject.SetActive(smallCount == 1);
            // One frame passes at alpha 0 before the first fade-in begins.
            yield return null;

            while (true)
            {
                float timer = 0f;
                while (timer < FADE_DURAION)
                {
                    timer += Time.deltaTime;
                    // At about 60 frames per second, deltaTime is near 0.0167, so alpha reaches 1
                    // after roughly 60 frames.
                    _deckWarningGroup.alpha = timer / FADE_DURAION;
                    yield return null;
                }

                yield return new WaitForSeconds(WAIT_DURATION);

                timer = 0f;
                while (timer < FADE_DURAION)
                {
                    timer += Time.deltaTime;
                    float alpha = 1f - timer / FADE_DURAION;
                    if (alpha < 0)
                    {
                        alpha = 0;
                    }
                    _deckWarningGroup.alpha = 1f - (timer / FADE_DURAION);
                    yield return null;
                }

                yield return new WaitForSeconds(WAIT_DURATION);
            }
        }

        private void ButtonClick(int id)
        {
            // Turns a slot's id click into its slot index; the id must be held by one of the
            // slots.
            int Index = _lists.Find(x => x.Id == id).Index;

            if (OnButtonClick != null)
            {
                OnButtonClick(Index, id);
            }
        }

        public List<Element> GetReplaceableElement(Element element)
        {
            // A summoner gets an empty list, so it offers no slot to swap with.
            if (element.Info.Type == ElementType.Summoner)
            {
                return new List<Element>();
            }

            // Every slot of the same type, including the element itself when it is one of the
            // slots.
            List<Element> list = _lists.FindAll(x => x.Info.Type == element.Info.Type);

            return list;
        }

        /// <summary>
        /// Concrete UnityEvent subclass that carries the clicked deck number.
        /// </summary>
        public class OnChangeIndexEvent : UnityEvent<int> { }
    }
}
