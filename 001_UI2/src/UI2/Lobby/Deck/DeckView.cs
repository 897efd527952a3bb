/*
 * Drives the deck screen. It wires clicks from the collection list, the battle deck slots, the
 * Select panel, the tooltips and the SwapBoard to DeckManager requests, and it redraws those
 * widgets when DeckManager reports a server result. A typical edit goes like this: a card click
 * opens Select through OnShowSelect, then OnUse opens the SwapBoard with the replaceable slots,
 * then OnSwap sends the slot change and hides Select, and finally DeckManager.OnChangeDeckOk calls
 * UpdateDeck to redraw. Awake hooks the child widgets' events, while Init, called from
 * DeckManager.Init, fills the lists. Card data for level-up redraws is read from the DeckModel
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.StaticData.Actor;
using Common.StaticInfo;
using DynamicInfo;
using Events;
using Net.WWW.Model;
using UI2.Common;
using UI2.Lobby.Deck.View;
using UI2.Lobby.Common;
using EventSystem = Events.EventSystem;
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.UI;
using Common.Types;
using Utility;

namespace UI2.Lobby.Deck
{
    public class DeckView : MonoBehaviour
    {
        [SerializeField]
        private BattleDeck _battleDeck;

        [SerializeField]
        private ElementContainerList _elementContainerList;

        public Select Select { get { return _select; } }

        [SerializeField]
        private Select _select;

        /// <summary>
        /// The swap board; while its GameObject is active, OnShowSelect ignores every card click.
        /// </summary>
        [SerializeField]
        private SwapBoard _swapBard;
        public BattleDeck BattleDeck { get { return _battleDeck; } }

        private DeckManager _deckManager;
        private SummonerTooltip summonerTooltip;

        private bool _hasNewMark;

        private BottomMenu _bottomMenu;

        /// <summary>
        /// True while the Deck menu is the current bottom-menu scene, so that leaving the menu
        /// hides the new-card marks just once.
        /// </summary>
        private bool _isSelect;

        /// <summary>
        /// Runs before Init and hooks the child widgets' events once for the life of the view.
        /// </summary>
        private void Awake()
        {
            _deckManager = GetComponent<DeckManager>();

            _select.OnUseButtonClick += OnUse;
            _select.OnShowToolTip += OnShowToolTip;
            _select.OnSwapPosition += OnSwapPosition;

            _swapBard.OnSwap += OnSwap;
            _swapBard.OnSwapPosition += OnSwapDeckPosition;

            _battleDeck.OnChangeIndex.AddListener(OnChangeDeckIndex);
        }

        private void OnChangeDeckIndex(int deckNo)
        {
            // Deck switching is refused while the MysticOrbLevel is 0; a localized tutorial
            // message is shown instead, and otherwise the request goes to DeckManager.
            if (LobbyModel.Instance.MysticOrbLevel == 0)
            {
                var popup = MessageBox.Instance;
                popup.AddButton("Close", null, UIButton.ColorType.Blue);
                popup.Open(string.Empty, Localizing.Instance.GetValue("UI.Lobby.Deck.ChangeIndex.Tutorial.Message"));
            }
            else
            {
                _deckManager.OnChangeDeckIndex(deckNo);
            }
        }

        private void OnSwapDeckPosition(Element targetElement, Element fromElement)
        {
            // Both values are BattleDeck slot indexes, which start at 1.
            _deckManager.SwapDeck(targetElement.Index, fromElement.Index);
        }

        public void OnChangeMenu(BottomMenu.SceneName sceneName)
        {
            if (sceneName == BottomMenu.SceneName.Deck)
            {
                _isSelect = true;
            }
            else
            {
                // New marks are hidden only on leaving the Deck menu after having been on it;
                // OnRest below runs on every menu change.
                if (_isSelect)
                {
                    _elementContainerList.OnHideNewMark();
                    _isSelect = false;
                }
            }
            _elementContainerList.OnRest();
        }

        /// <summary>
        /// The battle deck is initialised first, which builds the deck buttons and fills its slots
        /// from MyInfo. Select is moved to the last sibling so it draws above the lists. Battle
        /// slots and collection cards share OnShowSelect as their click handler.
        /// </summary>
        public void Init()
        {
            _battleDeck.OnInit();

            _elementContainerList.OnSetList();
            _elementContainerList.OnButtonClick += OnShowSelect;

            _select.gameObject.transform.SetAsLastSibling();


            List<Element> battleElementList = _battleDeck.Lists;
            for (int i = 0; i < battleElementList.Count;i ++)
            {
                battleElementList[i].OnButtonClick += OnShowSelect;
            }
        }

        /// <summary>
        /// 아레나 포인트가 변경되었을 때 호출.
        /// </summary>
        public void OnChangeArenaPoint(int elo)
        {
        }

        public void OnChangeMysticOrbLevel(int level)
        {
            _elementContainerList.OnRefresh();
        }

        public void OnChangePlayerLevel(int level)
        {
            // Redraws every summoner in the collection plus the battle deck's summoner slot, each
            // re-read by its own id.
            List<Element> summoners = _elementContainerList.Elements.FindAll(x => x.Info.Type == ElementType.Summoner);
            summoners.Add(_battleDeck.Lists.Find(x=> x.Info.Type == ElementType.Summoner));
            for (int i = 0; i < summoners.Count; i ++)
            {
                summoners[i].OnSetData(summoners[i].Id);
            }
        }

        /// <summary>
        /// 트레이닝 룸으로 입장.
        /// </summary>
        private void OnEnterTrainingRoom()
        {
            _deckManager.OnEnterTrainingRoom();
        }

        /// <summary>
        /// The clicked id is always looked up in the collection first. A collection element whose
        /// GameObject is inactive is treated as sitting in the battle deck, so the battle slot with
        /// that id is used and Select is moved under the battle deck.
        /// </summary>
        private void OnShowSelect(int id)
        {
            // 스왑 보드가 열려 있으면, 선택을 무시.
            if (_swapBard.gameObject.activeSelf)
            {
                return;
            }

            bool isBattleSlot = false;

            Element element = _elementContainerList.Elements.Find(x => x.Id == id);

            // 먼저 습득한 데이터인지 확인.
            if (!element.IsUsable)
            {
                // 습득한 데이터가 아니면 무시.
                return;
            }

            // 덱에 있는지 확인.
            if (element.gameObject.activeSelf)
            {
                // 덱 리스트에 존재함.
                _select.gameObject.transform.SetParent(_elementContainerList.gameObject.transform);
            }
            else
            {
                element = _battleDeck.Lists.Find(x => x.Id == id);
                _select.gameObject.transform.SetParent(_battleDeck.gameObject.transform);
                isBattleSlot = true;
            }

            // isBattleSlot tells Select which side the chosen card sits on.
            _select.OnSetData(element, isBattleSlot);
        }

        private void OnShowToolTip(int id)
        {
            // Looks in the collection first and falls back to the battle deck.
            Element element = _elementContainerList.Elements.Find(x => x.Id == id);

            if (element == null)
            {
                element = _battleDeck.Lists.Find(x => x.Id == id);
            }

            switch (element.Info.Type)
            {
                case ElementType.Summoner:
                    if (summonerTooltip == null)
                    {
                        // The summoner tooltip is loaded from the bundle on first use and kept in
                        // summonerTooltip, which OnMonsterLevelUp later refreshes.
                        summonerTooltip = (Instantiate(BundleManager.Load<GameObject>("ui2/common:SummonerTooltip"))).GetComponent<SummonerTooltip>();
                        summonerTooltip.OnUseButtonClick += OnUse;
                        summonerTooltip.OnShow(id);
                    }
                    break;
                case ElementType.Skill:
                    // UI 관련 요소는 UI2.Common.XXX.Instance 를 사용해서 접근해 줍니다.
                    var skillTooltip = SkillTooltip.Instance;
                    skillTooltip.OnUseButtonClick += OnUse;
                    skillTooltip.OnShow(id);
                    break;
                case ElementType.Monsetr:
                    // UI 관련 요소는 UI2.Common.XXX.Instance 를 사용해서 접근해 줍니다.
                    var monsterTooltip = MonsterTooltip.Instance;
                    monsterTooltip.OnUseButtonClick += OnUse;
                    monsterTooltip.OnUpgradeButtonClick += OnUpgrade;
                    monsterTooltip.OnShow(id);
                    break;
            }
        }

        /// <summary>
        /// Called for a card already in a battle slot: the SwapBoard lists the battle slots of the
        /// same type, and Select switches to its use state.
        /// </summary>
        private void OnSwapPosition(int id)
        {
            Element element = _battleDeck.Lists.Find(x => x.Id == id);

            List<Element> list = _battleDeck.GetReplaceableElement(element);
            _swapBard.OnSetData(element, list, false);

            _select.OnSetUse();
        }

        /// <summary>
        /// Precondition: the id must be in the collection list.
        /// </summary>
        public void OnUse(int id)
        {
            Element element = _elementContainerList.Elements.Find(x => x.Id == id);

            if (element.Info.Type == ElementType.Summoner)
            {
                if (_swapBard == null)
                {
                    return;
                }

                // A summoner gets the id stored in battle slot 1, since SlotData is keyed by slot
                // index from 1; other types get the battle slots of their own type.
                _swapBard.OnSetData(element, _battleDeck.SlotData[1]);
            }
            else
            {
                _swapBard.OnSetData(element, _battleDeck.GetReplaceableElement(element), false);

                _select.OnSetUse();
            }
        }

        private void OnUpgrade(int id)
        {
            _deckManager.LevelUpMonster(id);
        }

        private void OnSwap(int index, int replacId)
        {
            _deckManager.UpdateDeck(index, replacId);
            // Select closes at once, but the deck is redrawn only when DeckManager.OnChangeDeckOk
            // arrives.
            _select.gameObject.SetActive(false);
        }

        public void UpdateCardInfo(List<ElementModel> updateElements)
        {
            // BattleDeck updates only the slots that show one of these ids.
            _battleDeck.OnUpInfo(updateElements);
            _elementContainerList.OnUpInfo(updateElements);
        }

        public void UpdateDeck()
        {
            _battleDeck.OnSetDeck();
            _elementContainerList.OnChangeDeck();
        }

        public void UpdateDeckFail()
        {
        }

        /// <summary>
        /// The id may be a summoner's actor id after a summoner skill levels up. The collection
        /// element must exist, and the battle slot is optional. For a summoner this expects
        /// summonerTooltip to have been created through OnShowToolTip.
        /// </summary>
        public void OnMonsterLevelUp(int id)
        {
            ElementModel _model = DeckModel.Instance.ElementList.Find(x => x.Id == id);
            Element _battle = _battleDeck.Lists.Find(x => x.Id == id);
            Element _collection = _elementContainerList.Elements.Find(x => x.Id == id);
            _collection.OnUpdate(_model, false, false);
            if (_battle != null)
            {
                _battle.OnUpdate(_model, false, false);
            }

            if (_collection.Info.Type == ElementType.Summoner)
            {
                summonerTooltip.OnSetSkillInfo(false);
            }
        }
    }
}
