/*
 * Builds and keeps up the scrolling card list for cards that are not in the current deck. Awake
 * clones five section containers from one template (monster, monster not found, skill, skill not
 * found, summoner) and wires the sort and section buttons. OnSetList then clones an element prefab
 * for each skill and actor id the deck model knows, files it into its section, and hides ids that
 * already sit in a deck slot. Section heights set the content size and the section positions, and
 * those positions give the scroll ranges that highlight the section buttons. Clicks are forwarded
 * through OnButtonClick, and the chosen sort order is kept in PlayerPrefs.
 */
using System.Collections.Generic;
using DG.Tweening;
using DynamicInfo;
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace UI2.Lobby.Deck.View
{
    public class ElementContainerList : MonoBehaviour
    {
        /// <summary>
        /// Template cloned once per section by OnAddElementContainer; the template itself is
        /// deactivated in Awake.
        /// </summary>
        [SerializeField]
        private ElementContainer _elementContainer;

        /// <summary>
        /// Per-card prefabs, one per element kind, cloned in OnSetList; the originals are
        /// deactivated in Awake so they never show in the list.
        /// </summary>
        [SerializeField]
        private Element _skillElement;

        [SerializeField]
        private Element _monsterElement;

        [SerializeField]
        private Element _summonerElement;

        /// <summary>
        /// Resized in ResetScrollViewContainerSize to the content height minus 80.
        /// </summary>
        [SerializeField]
        private RectTransform _background;

        [SerializeField]
        private Button _sortButton;

        [SerializeField]
        private Text _sortButtonText;        
        
        [SerializeField]
        private Button _summonerButton;

        [SerializeField] 
        private Button _skillButton;

        [SerializeField]
        private Button _monsterButton;

        [SerializeField]
        private ScrollRect scroll;

        public List<Element> Elements => _elements;

       
        /// <summary>
        /// Receives the id of a clicked element. It is invoked without a null check, so it must be
        /// assigned before any element is clicked.
        /// </summary>
        public System.Action<int> OnButtonClick;
        
        private ElementContainer summonerContainer;
        private ElementContainer skillContainer;
        private ElementContainer skillNotFoundContainer;
        private ElementContainer monsterContainer;
        private ElementContainer monsterNotFoundContainer;
        
        /// <summary>
        /// Loaded from and saved to the PlayerPrefs key DeckSotType; when the key is missing,
        /// GetInt yields 0.
        /// </summary>
        private SortType _currentSortType;
        /// <summary>
        /// Every element created by OnSetList, including those hidden because their id is in the
        /// deck.
        /// </summary>
        private List<Element> _elements = new List<Element>();
        private List<ElementContainer> _elementContainers = new List<ElementContainer>();
        private List<Text> _subButtonText = new List<Text>();
        private float _scrollHeight;
        private bool _isDrag;
        private Toggle _selectedButton;
        
        /// <summary>
        /// Set by OnUpInfo once any element is found; nothing in this class sets it back to false.
        /// </summary>
        private bool _hasNewMark = false;
        public bool HasNewMark => _hasNewMark;  

        /// <summary>
        /// Scroll range per section: x is the content y where the section starts counting as
        /// selected, and y is where it stops. Filled at the end of OnSetList.
        /// </summary>
        private Vector2 _monsterContainerPos;
        private Vector2 _skillContainerPos;
        private Vector2 _summonerContainerPos;

        private void Awake()
        {
            _currentSortType = (SortType)PlayerPrefs.GetInt("DeckSotType");
            
            scroll.onValueChanged.AddListener(OnScrollOnValueChanged);

            _scrollHeight = scroll.GetComponent<RectTransform>().sizeDelta.y;

            _skillElement.gameObject.SetActive(false);
            _monsterElement.gameObject.SetActive(false);
            _summonerElement.gameObject.SetActive(false);
            _elementContainer.gameObject.SetActive(false);

            // Creation order is layout order, because ResetScrollViewContainerSize stacks the
            // active containers in list order.
            monsterContainer = OnAddElementContainer();
            monsterContainer.OnSetTitle(Localizing.Instance.GetValue("UI.Deck.MonsterList.Title"));

            monsterNotFoundContainer = OnAddElementContainer();
            monsterNotFoundContainer.OnSetSubTitle(Localizing.Instance.GetValue("UI.Deck.FindableMonsterList.Title"));

            skillContainer = OnAddElementContainer();
            skillContainer.OnSetTitle(Localizing.Instance.GetValue("UI.Deck.SkillList.Title"));

            skillNotFoundContainer = OnAddElementContainer();
            skillNotFoundContainer.OnSetSubTitle(Localizing.Instance.GetValue("UI.Deck.FindableSkillList.Title"));

            summonerContainer = OnAddElementContainer();
            summonerContainer.OnSetTitle(Localizing.Instance.GetValue("UI.Deck.SommonerList.Title"));
            // The summoner section shows no count; only the skill and monster sections get a
            // found/total count in OnSetList.
            summonerContainer.OnSetCount(string.Empty);

            _sortButtonText.text = GetSrotTypeText(_currentSortType);
            _sortButton.onClick.AddListener(OnChangeSortType);

            // Each section button scrolls to the first active container among its targets. The
            // monster and skill buttons therefore fall back to the not-found section when nothing
            // in that kind is owned.
            _summonerButton.onClick.AddListener(() =>
            {
                List<GameObject> target = new List<GameObject>()
                {
                    summonerContainer.gameObject
                };

                GotoList(target);
            });

            _monsterButton.onClick.AddListener(() =>
            {
                List<GameObject> target = new List<GameObject>()
                {
                    monsterContainer.gameObject,
                    monsterNotFoundContainer.gameObject
                };
                
                GotoList(target);
            });

            _skillButton.onClick.AddListener(() =>
            {
                List<GameObject> target = new List<GameObject>()
                {
                    skillContainer.gameObject,
                    skillNotFoundContainer.gameObject
                };

                GotoList(target);
            });
        }

        private void GotoList(List<GameObject> targets)
        {
            // Picks the first active target. At least one target must be active, since
            // target.localPosition is read without a check.
            Transform target = null;

            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].activeSelf)
                {
                    target = targets[i].transform;
                    break;
                }
            }

            // The content moves to the absolute value of the target's local y, keeping x. For
            // example, a section at -1200 brings the content to y 1200. The move tweens over 0.3 s
            // with OutCubic easing.
            Vector3 targetPos = new Vector3(transform.localPosition.x, Mathf.Abs(target.localPosition.y), 0);

            Sequence moveSequence = DOTween.Sequence();

            moveSequence.Append(transform.DOLocalMove(targetPos, 0.3f).SetEase(Ease.OutCubic));
        }

        /// <summary>
        /// Marks the given button as selected and the other two as unselected through their
        /// SubMenuButton components.
        /// </summary>
        private void OnSelectSubButton(Button button)
        {
            _summonerButton.GetComponent<SubMenuButton>().OnSelect(button == _summonerButton);
            _monsterButton.GetComponent<SubMenuButton>().OnSelect(button == _monsterButton);
            _skillButton.GetComponent<SubMenuButton>().OnSelect(button == _skillButton);
        }

        /// <summary>
        /// Ignores the passed scroll value and tests the content's local y against each section's
        /// range. The checks run in the order monster, skill, summoner, and each call resets all
        /// three buttons, so where ranges overlap the last match wins.
        /// </summary>
        private void OnScrollOnValueChanged(Vector2 pos)
        {
            if (_monsterContainerPos.x < transform.localPosition.y &&
                _monsterContainerPos.y > transform.localPosition.y)
            {
                OnSelectSubButton(_monsterButton);
            }

            if (_skillContainerPos.x < transform.localPosition.y &&
                _skillContainerPos.y > transform.localPosition.y)
            {
                OnSelectSubButton(_skillButton);
            }

            if (_summonerContainerPos.x < transform.localPosition.y &&
                _summonerContainerPos.y > transform.localPosition.y)
            {
                OnSelectSubButton(_summonerButton);
            }
        }

        /// <summary>
        /// Computes a section's scroll range. The start is the absolute local y of the section's
        /// first active container minus 200, so the range begins 200 units early; the end adds the
        /// list heights. For example, a skill container at -1500 with ListSize.y 800 and a
        /// not-found list of 400 gives (1300, 2500).
        /// </summary>
        private Vector2 OnSubMenuSelectedPos(ElementContainer findContainer, ElementContainer notFindContainer)
        {
            Vector2 pos = Vector2.zero;

            if (notFindContainer == null)
            {
                pos.x = Mathf.Abs(findContainer.gameObject.transform.localPosition.y) - 200;
                pos.y = pos.x + findContainer.ListSize.y;
            }
            else
            {
                pos.x = Mathf.Abs(findContainer.gameObject.activeSelf
                          ? findContainer.gameObject.transform.localPosition.y
                          : notFindContainer.gameObject.transform.localPosition.y) - 200;
                          
                // Both list heights are added whether or not each container is active.
                pos.y = pos.x + findContainer.ListSize.y + notFindContainer.ListSize.y;
            }

            return pos;
        }

        /// <summary>
        /// Rebuilds from scratch: elements are dropped from the list and from all containers, then
        /// recreated from the static tables.
        /// </summary>
        public void OnRefresh()
        {
            RemoveAll();
            OnSetList();
        }

        public void OnSetList()
        {
            // All sections start hidden, and each is reactivated only when it receives an element.
            // Empty sections are therefore skipped by sorting and layout.
            summonerContainer.gameObject.SetActive(false);
            
            skillContainer.gameObject.SetActive(false);
            skillNotFoundContainer.gameObject.SetActive(false);
            
            monsterContainer.gameObject.SetActive(false);
            monsterNotFoundContainer.gameObject.SetActive(false);

            // Candidate ids are every skill key followed by every actor key. Each id is then
            // checked against the deck model as summoner, skill and monster.
            List<int> totalList = new List<int>();

            var deckSlotData = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData;

            foreach (var info in global::Common.StaticInfo.StaticInfoManager.Instance.SkillInfos.GetList())
            {
                int key = info.Key;
                totalList.Add(key);
            }

            foreach (var info in global::Common.StaticInfo.StaticInfoManager.Instance.ActorInfos.GetList())
            {
                int key = info.Key;
                totalList.Add(key);
            }

            int skillListCount = 0;
            int monsterListCount = 0;
            int skillNotListCount = 0;
            int monsterNotListCount = 0;

            for (int i = 0; i < totalList.Count; i++)
            {
                GameObject go = null;
                Element element = null;
                int id = totalList[i];

                SummonerModel summonerModel = DeckModel.Instance.GetSummoner(id);

                if (summonerModel != null)
                {
                    go = Instantiate(_summonerElement.gameObject);
                    element = go.GetComponent<Element>();
                    
                    summonerContainer.gameObject.SetActive(true);
                    summonerContainer.OnAddElement(element);
                }
                
                SkillModel skillModel = DeckModel.Instance.GetSkill(id);

                // Skills flagged IsHide get no element and are left out of both counts.
                if (skillModel != null)
                {
                    if (!skillModel.IsHide)
                    {
                        go = Instantiate(_skillElement.gameObject);
                        element = go.GetComponent<Element>();

                        // A level above 0 means owned and goes to the main section. Level 0 goes
                        // to the not-found section and counts only towards the total.
                        if (skillModel.Level > 0)
                        {
                            skillContainer.gameObject.SetActive(true);
                            skillContainer.OnAddElement(element);

                            skillListCount++;
                        }
                        else
                        {
                            skillNotFoundContainer.gameObject.SetActive(true);
                            skillNotFoundContainer.OnAddElement(element);

                            skillNotListCount++;
                        }
                    }
                }

                MonsterModel monsterModel = DeckModel.Instance.GetMonster(id);

                if (monsterModel != null)
                {
                    go = Instantiate(_monsterElement.gameObject);
                    element = go.GetComponent<Element>();
                    
                    if (monsterModel.Level > 0)
                    {
                        monsterContainer.gameObject.SetActive(true);
                        monsterContainer.OnAddElement(element);

                        monsterListCount++;
                    }
                    else
                    {
                        monsterNotFoundContainer.gameObject.SetActive(true);
                        monsterNotFoundContainer.OnAddElement(element);

                        monsterNotListCount++;
                    }
                }

                // Only ids that produced an element reach this block; go and element refer to the
                // last object created for the id.
                if (go != null)
                {
                    element.OnSetData(totalList[i]);
                    element.OnButtonClick += ButtonClick;
                    element.OnLongTouch += LongTouch;
                    element.OnForceTouch += ForceTouch;

                    // Cards whose id appears as any value in the current deck's slot dictionary
                    // stay inactive, so the list shows only cards outside the deck.
                    element.gameObject.SetActive(!deckSlotData.ContainsValue(totalList[i]));
                    
                    _elements.Add(element);
                }
            }

            // Counts read found/total; for example, 7 owned and 3 not found gives 7/10.
            skillContainer.OnSetCount(string.Format("{0}/{1}", skillListCount, (skillListCount + skillNotListCount)));
            monsterContainer.OnSetCount(string.Format("{0}/{1}", monsterListCount, (monsterListCount + monsterNotListCount)));

            // Order matters: sections are sorted, then stacked and sized, and only then are the
            // scroll ranges read from the resulting positions and list sizes.
            OnSortDisplay();
            ResetScrollViewContainerSize();

            _monsterContainerPos = OnSubMenuSelectedPos(monsterContainer, monsterNotFoundContainer);
            _skillContainerPos = OnSubMenuSelectedPos(skillContainer, skillNotFoundContainer);
            _summonerContainerPos = OnSubMenuSelectedPos(summonerContainer, null);
        }

        private void RemoveAll()
        {
            _elements.Clear();

            summonerContainer.ClearAll();

            skillContainer.ClearAll();
            skillNotFoundContainer.ClearAll();
            
            monsterContainer.ClearAll();
            monsterNotFoundContainer.ClearAll();
        }

        /// <summary>
        /// Scrolls the content back to y 0, keeping x and z.
        /// </summary>
        public void OnRest()
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
        }

        public void OnHideNewMark()
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].OnHideNewMark();
            }
        }

        /// <summary>
        /// Updates visibility after the current deck changes, without rebuilding elements.
        /// </summary>
        public void OnChangeDeck()
        {
            Dictionary<int, int> deckSlotData = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData;
            List<Element> showList = new List<Element>();
            List<Vector3> hidePos = new List<Vector3>();
            
            for (int i = 0; i < _elements.Count; i++)
            {
                bool isExist = false;

                foreach (var element in deckSlotData)
                {
                    if (_elements[i].Id == element.Value)
                    {
                        isExist = true;
                        break;
                    }
                }

                // Cards that left the deck and are hidden are queued to show. Cards that entered
                // the deck and are shown are hidden, and their positions are recorded.
                if (!isExist && !_elements[i].gameObject.activeSelf)
                {
                    showList.Add(_elements[i]);
                }
                else if (isExist && _elements[i].gameObject.activeSelf)
                {
                    hidePos.Add(_elements[i].gameObject.transform.localPosition);
                    _elements[i].gameObject.SetActive(false);
                }
            }

            // Each shown card takes the position recorded at the same index, so there must be at
            // least as many recorded positions as cards to show. Swapping one card places the card
            // leaving the deck where the entering card was, before sorting rearranges them.
            for (int i = 0; i < showList.Count; i++)
            {
                showList[i].gameObject.transform.localPosition = hidePos[i];
                showList[i].gameObject.SetActive(true);
            }

            OnSortDisplay();
        }

        /// <summary>
        /// Applies updated models to existing elements, matched by Info.Id; ids with no element are
        /// skipped.
        /// </summary>
        public void OnUpInfo(List<ElementModel> updateElements)
        {
            for (int i = 0; i < updateElements.Count; i++)
            {
                Element target = _elements.Find(x => x.Info.Id == updateElements[i].Id);

                if (target != null)
                {
                    // This reads the stored level before OnUpdate, so an element still at level 0
                    // is treated as newly found. Skill and Monsetr elements move from their
                    // not-found section to the main one; summoners are not moved.
                    bool isFind = target.Info.Level == 0;

                    if (isFind)
                    {
                        switch (target.Info.Type)
                        {
                            case ElementType.Skill:
                                skillContainer.gameObject.SetActive(true);
                                skillContainer.OnAddElement(target);
                                skillNotFoundContainer.OnRemoveElement(target);
                                break;

                            case ElementType.Monsetr:
                                monsterContainer.gameObject.SetActive(true);
                                monsterContainer.OnAddElement(target);
                                monsterNotFoundContainer.OnRemoveElement(target);
                                break;

                            case ElementType.Summoner:
                                break;
                        }

                        // Any found element raises HasNewMark.
                        if (_hasNewMark == false)
                        {
                            _hasNewMark = true;
                        }
                    }

                    target.OnUpdate(updateElements[i], isFind, false);
                }
            }

            // Moving elements changes section heights, so sections are re-sorted and re-stacked.
            OnSortDisplay();
            ResetScrollViewContainerSize();
        }

        /// <summary>
        /// Steps to the next SortType, updates the label, persists the choice and re-sorts.
        /// </summary>
        private void OnChangeSortType()
        {
            _currentSortType = _currentSortType + 1;

            // An enum's GetHashCode gives its underlying value. Once that value passes the count
            // of SortType values minus one, the sort returns to Arena. For example, with values 0
            // to 2, stepping from 2 to 3 wraps.
            if (_currentSortType.GetHashCode() > (System.Enum.GetValues(typeof(SortType)).Length - 1))
            {
                _currentSortType = SortType.Arena;
            }

            _sortButtonText.text = GetSrotTypeText(_currentSortType);
            
            PlayerPrefs.SetInt("DeckSotType", (int)_currentSortType);
            PlayerPrefs.Save();
            
            OnSortDisplay();
        }

        /// <summary>
        /// Returns the localized label for Arena, Grade or Level, and an empty string for any other
        /// value.
        /// </summary>
        private string GetSrotTypeText(SortType type)
        {
            string message = string.Empty;
            
            switch (type)
            {
                case SortType.Arena:
                    message = Localizing.Instance.GetValue("UI.Deck.Sorting.CardArena.Name");
                    break;

                case SortType.Grade:
                    message = Localizing.Instance.GetValue("UI.Deck.Sorting.CardGrade.Name");
                    break;
                
                case SortType.Level:
                    message = Localizing.Instance.GetValue("UI.Deck.Sorting.CardLevel.Name");
                    break;
            }

            return message;
        }

        /// <summary>
        /// Only active sections are sorted.
        /// </summary>
        public void OnSortDisplay()
        {
            for (int i = 0; i < _elementContainers.Count; i++)
            {
                if (_elementContainers[i].gameObject.activeSelf)
                {
                    _elementContainers[i].OnSortDisplay(_currentSortType);
                }
            }
        }

        /// <summary>
        /// 요소 컨테이너 배치
        /// </summary>
        private ElementContainer OnAddElementContainer()
        {
            // Clones are parented under this object and activated, even though the template was
            // deactivated in Awake.
            GameObject go = Instantiate(_elementContainer.gameObject, gameObject.transform);
            ElementContainer element = go.GetComponent<ElementContainer>();

            go.gameObject.SetActive(true);

            _elementContainers.Add(element);

            return element;
        }

        /// <summary>
        /// Sets the content height to 300 plus the list heights of the active sections, and the
        /// background height 80 less. It then stacks the active sections in list order. For
        /// example, active lists of 900 and 600 give height 1800, background 1720, and offsets 0
        /// and 900 passed to OnSetPosY.
        /// </summary>
        private void ResetScrollViewContainerSize()
        {
            RectTransform rect = gameObject.GetComponent<RectTransform>();
            Vector2 size = rect.sizeDelta;

            float scrollHeight = 300f;

            for (int i = 0; i < _elementContainers.Count; i++)
            {
                if (_elementContainers[i].gameObject.activeSelf)
                {
                    scrollHeight += _elementContainers[i].ListSize.y;
                }
            }

            size.y = scrollHeight;

            rect.sizeDelta = size;

            Vector2 bgSize = _background.sizeDelta;
            bgSize.y = size.y - 80f;

            _background.sizeDelta = bgSize;

            float posY = 0;

            for (int i = 0; i < _elementContainers.Count; i++)
            {
                if (_elementContainers[i].gameObject.activeSelf)
                {
                    _elementContainers[i].OnSetPosY(posY);
                    posY += _elementContainers[i].ListSize.y;
                }
            }
        }

        /// <summary>
        /// Before forwarding the click, an element lower than world y -30 raises the content's
        /// local y by 4.3 times that depth. For example, y -50 moves the content by 215.
        /// </summary>
        void ButtonClick(int id)
        {
            Element element = _elements.Find(x => x.Id == id);

            if (element.gameObject.transform.position.y < -30f)
            {
                float dis = Mathf.Abs(element.gameObject.transform.position.y) * 4.3f;

                transform.localPosition = new Vector3(transform.localPosition.x, transform.transform.localPosition.y + dis, 0);
            }

            OnButtonClick.Invoke(id);
        }

        /// <summary>
        /// A long press acts only while a DeckView with a Select exists. It selects the card as a
        /// click does and, when Select.UseEnable is true, also triggers UseButtonClick.
        /// </summary>
        void LongTouch(int id)
        {
            Select select = FindObjectOfType<DeckView>()?.Select;

            if (select == null)
            {
                return;
            }

            ButtonClick(id);

            if (select.UseEnable)
                select.UseButtonClick();
        }

        void ForceTouch(int id)
        {
        }

        /// <summary>
        /// Rebinds the element found by targetId with the data for swapId; the element keeps its
        /// slot in _elements.
        /// </summary>
        public void OnSwap(int targetId, int swapId)
        {
            Element target = _elements.Find(x => x.Id == targetId);

            target.OnSetData(swapId);
        }
    }
}
