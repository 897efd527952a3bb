/*
 * Shows a popup for one monster card. The popup is a lazily created singleton loaded from an asset
 * bundle and destroyed on close. OnShow reads the owned level and card count, while
 * OnShowLevelInfo previews a given level with next-level values, the count bar and the buttons
 * hidden. OnSetToolTip always builds a basic tab from the actor tables, then adds sling and combo
 * tabs from tooltip info by cloning element and container templates into a two-column grid. Tab
 * toggles switch which of three panels is active and drive the video player. The upgrade path
 * checks the card count, then gold, offers payment in jewels, and sends the request through a
 * LobbyHandler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UI2.Common;
using DynamicInfo;
using Common.StaticInfo;
using Common.StaticData.Tooltip;
using UnityEngine;
using UnityEngine.UI;
using UI2.Lobby;
using UI2.Lobby.Deck;
using UI2.Lobby.Common;
using UI2.Lobby.Models;
using Net.WWW;
using Utility;
using Common.Types;
using Common;
using Common.StaticData.Actor;
using Common.StaticData;
using DG.Tweening;

namespace UI2.Common
{
    /// <summary>
    /// Show methods fill the state fields, OnSetToolTip builds the panels from them, and the button
    /// and tab handlers act on that state until Close destroys the popup.
    /// </summary>
    public class MonsterTooltip : PopupController
    {
        [SerializeField]
        private Icon _icon;
        [SerializeField]
        private Text _nameField;
        [SerializeField]
        private Text _gradeField;
        [SerializeField]
        private Text _levelField;
        [SerializeField]
        private Image _gradeImage;
        [SerializeField]
        private Text _cardCountField;
        [SerializeField]
        private Image _cardCountProgressBar;
        /// <summary>
        /// The size, pick-shot and revive rows are optional; OnSetBasicInfo fills each one only
        /// when it is assigned.
        /// </summary>
        [SerializeField]
        private TooltipElement _size;
        [SerializeField]
        private TooltipElement _pickShotTurn;
        [SerializeField]
        private TooltipElement _reviveTurn;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Button _bgButton;
        [SerializeField]
        private Button _useButton;
        [SerializeField]
        private Button _upgradeButton;
        [SerializeField]
        private Text _upgradeCostField;
        /// <summary>
        /// Template cloned once per sling or combo section by OnAddContainer.
        /// </summary>
        [SerializeField]
        private TooltipElementContainer _InfoContainer;
        /// <summary>
        /// Template cloned for every stat row; its RectTransform size is also the grid cell size
        /// used by GetPosToIndex and by the section height math.
        /// </summary>
        [SerializeField]
        private TooltipElement _tooltipElement;
        [SerializeField]
        private GameObject _maxLevel;
        [SerializeField]
        private Text _upgradeRewardTextField;

        [SerializeField]
        private SystemMessage _systemMessage;
        [SerializeField]
        private GameObject _systemMessageContainer;

        [SerializeField]
        private MonsterTooltipElement _basicInfo;
        [SerializeField]
        private MonsterTooltipElement _comboActionInfo;
        [SerializeField]
        private MonsterTooltipElement _slingActionInfo;

        /// <summary>
        /// Template tab; Init hides it, and OnAddTabButton creates visible clones beside it.
        /// </summary>
        [SerializeField]
        private Toggle _tabButton;

        [SerializeField]
        private RawImage _videoImage;

        [SerializeField]
        private MonsterTooltipSizeTip _monsterTooltipSizeTip;

        [SerializeField]
        private GameObject _upgradeEffect;

        private Color32 _upgradableProgressBarColor = new Color32(8, 227, 0, 255);
        private Color32 _normalProgressBarColor = new Color32(0, 121, 206, 255);
        private Color32 _maxProgressBarColor = new Color32(255, 0, 248, 255);
        
        /// <summary>
        /// Opens the tooltip for a monster in the deck model. A level of 0 hands off to
        /// OnShowLevelInfo with level 1, so the preview path with next-level data hidden is used
        /// instead.
        /// </summary>
        public void OnShow(int id)
        {
            MonsterModel monster = DeckModel.Instance.MonsterList.Find(x => x.Id == id);
            this._monsterId = id;
            this._level = monster.Level;
            if (this._level == 0)
            {
                OnShowLevelInfo(id, 1);
                return;
            }
            // Lets the device back button close the popup; Close removes this handler again.
            GameManager.Instance.BackButtonController.OnAddBack(Close);
            this._count = monster.Count;
            // True when the current deck's slot data holds this id as a value; OnSetUseButton then
            // hides the use button.
            this._isUse = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData.ContainsValue(this._monsterId);
            this._isMaxLevel = this._level == StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(monster.Grade);

            // OnSetToolTip wires the upgrade button's click through OnSetCountProgressBar;
            // OnSetUpgradeButton afterwards only hides that button at max level.
            OnSetToolTip();
            OnSetUseButton();
            OnSetUpgradeButton();
        }

        /// <summary>
        /// Previews any level. _isHideNextLevel makes the next-level tables equal the current one,
        /// skips the card-count bar, and hides the use and upgrade buttons. _count, _isUse and
        /// _isMaxLevel are not set here.
        /// </summary>
        public void OnShowLevelInfo(int id, int level)
        {
            GameManager.Instance.BackButtonController.OnAddBack(Close);
            this._monsterId = id;
            this._level = level;
            this._isHideNextLevel = true;
            OnSetToolTip(this._isHideNextLevel);
            OnSetUseButton();
            OnSetUpgradeButton();
        }

        public Action<int> OnUseButtonClick;
        public Action<int> OnUpgradeButtonClick;
        
        #region 인스턴스 생성

        /// <summary>
        /// Cached popup. Close destroys its GameObject, after which Unity's overloaded equality
        /// makes this compare equal to null, so the next Instance access loads a fresh copy.
        /// </summary>
        private static MonsterTooltip _instance;

        public static MonsterTooltip Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Loads the prefab from the asset bundle, instantiates it, and runs Init once
                    // for each new copy.
                    GameObject copy = Instantiate(BundleManager.Load<GameObject>("ui2/common:MonsterTooltip"));
                    _instance = copy.GetComponent<MonsterTooltip>();
                    _instance.Init();
                }

                return _instance;
            }
        }

        #endregion

        //init
        private void Init()
        {
            // Expand mode scales the canvas so the whole reference layout fits on any screen
            // aspect.
            GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            _videoPlayer = new TooltipVideoPlayer(this._videoImage);
            _closeButton.onClick.AddListener(Close);
            _bgButton.onClick.AddListener(Close);
            // The template tab stays hidden; only clones made by OnAddTabButton are shown.
            _tabButton.gameObject.SetActive(false);
            // These are the panels the tab handlers switch between; exactly one stays active after
            // a tab turns on.
            this._infoContainer.Add(this._basicInfo);
            this._infoContainer.Add(this._slingActionInfo);
            this._infoContainer.Add(this._comboActionInfo);
        }

        /// <summary>
        /// Hides the base Close with new. Plays the hide sound, broadcasts OnCloseMonsterTooltip,
        /// unregisters the back-button handler and destroys the popup, so every call ends this
        /// instance.
        /// </summary>
        public new void Close()
        {
            Effect.EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CommonPopupHideSfxPath);
            Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnCloseMonsterTooltip);
            GameManager.Instance.BackButtonController.OnRemoveBack(Close);
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Builds all tabs and panels. Basic info is always created first, so it is tab 0; the
        /// sling and combo tabs are added only when their description or params exist. When the id
        /// has no tooltip info, the popup closes right after the basic tab is built.
        /// </summary>
        private void OnSetToolTip(bool isHideNextLevel = false)
        {
            // Captured first because GetPosToIndex and the section heights read it.
            _tooltipElementSize = this._tooltipElement.GetComponent<RectTransform>().sizeDelta;

            // Alternates container backgrounds: the sling container gets 1 (odd) and a following
            // combo container gets 2 (even); a combo container on its own also gets 1.
            int index = 1;

            ActorInfo actorInfo = StaticInfoManager.Instance.ActorInfos[this._monsterId];
            if(actorInfo != null)
            {
                _slingActionVideoUrl = actorInfo.SlingActionExplanationVideoPath;
                _comboActionVideoUrl = actorInfo.ComboActionExplanationVideoPath;
            }
            
            // Height used by the basic panel; each later section adds its own height to it.
            float startY = OnSetBasicInfo();
            _slingActionInfo.gameObject.SetActive(false);

            // Without tooltip info there is nothing for the action tabs, so the popup closes and
            // the method returns before _tabButtons is read.
            if (!StaticInfoManager.Instance.MonsterTooltipInfos.Exist(this._monsterId)) {
                Debug.Log("데이터 없음");
                this.Close();
                return;
            }
            
            MonsterTooltipInfo info = StaticInfoManager.Instance.MonsterTooltipInfos[this._monsterId];

            // Entered when either a description or params exist; a missing description shows as
            // empty text.
            if (info.SlingActionDescription != null || info.SlingActionParams.Count != 0)
            {
                Toggle tabButton = OnAddTabButton(Localizing.Instance.UI_Tooltip_SlingAction_Title.GetValue());
                tabButton.onValueChanged.AddListener(OnShowSlingInfo);

                TooltipElementContainer container = OnAddContainer(this._slingActionInfo.CommonInfo.transform);

                // Missing description fields become empty strings; the background flag is index %
                // 2 == 0, which is false here because index is still 1.
                container.OnSetData(info.SlingActionDescription != null ? info.SlingActionDescription.Name.GetValue() : string.Empty, info.SlingActionDescription != null ? info.SlingActionDescription.Description.GetValue() : string.Empty, Localizing.Instance.UI_Tooltip_SlingAction_Title.GetValue(), index % 2 == 0);
                int count = info.SlingActionParams.Count;

                // With no sling params, the auto-action params fill this container, and count
                // follows them so the height below matches the rows actually placed.
                if (count == 0)
                {
                    OnSetAutoAction(info.AutoActionParams, container, isHideNextLevel);
                    count = info.AutoActionParams.Count;
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        MonsterTooltipType type = info.SlingActionParams[i].TooltipType;
                        string spriteName = info.SlingActionParams[i].SpriteName;
                        string title = info.SlingActionParams[i].Title.GetValue();
                        float number = MonsterTooltipGetter.GetNumberOnSlingAction(type, this._monsterId, this._level);
                        // At max level or in preview the next value equals the current one, so
                        // diff is 0 and no next value is shown.
                        float nextNumber = (isHideNextLevel || this._isMaxLevel) ? number : MonsterTooltipGetter.GetNumberOnSlingAction(type, this._monsterId, this._level + 1);
                        // The difference is truncated to int, so a change smaller than 1 (for
                        // example 2.0 to 2.5) gives diff 0 and no next value appears.
                        int diff = (int) (nextNumber - number);

                        // Element i goes to row i / 2, column i % 2 of the two-column grid, offset
                        // by the container's current height.
                        TooltipElement element = OnAddElement(container.gameObject.transform, i, -container.OnGetSize().y);
                        element.OnSetData(title, number.ToString(), spriteName);

                        if (diff != 0)
                        {
                            element.OnSetNextData(nextNumber.ToString(), this._isUpgradable);
                        }
                    }
                }

                index++;

                // Rows hold two elements each, plus 10 spacing per row. Example: 3 params with
                // 80-high elements give ceil(1.5) = 2 rows, so 2 × 90 = 180.
                float sizeY = Math.Abs(Mathf.CeilToInt(count / 2f) * (_tooltipElementSize.y + 10));
                startY += container.OnSetAddBackgroundSize(new Vector2(0, sizeY)).y;
                // Sizes the sling panel to the container's final height.
                this._slingActionInfo.OnSetSize(container.OnGetSize().y);
            }

            // Hidden here; OnShowComboInfo activates it when its tab turns on.
            _comboActionInfo.gameObject.SetActive(false);

            if (info.ComboActionDescription != null || info.ComboActionParams.Count != 0)
            {
                Toggle tabButton = OnAddTabButton(Localizing.Instance.UI_Tooltip_ComboAction_Title.GetValue());
                tabButton.onValueChanged.AddListener(OnShowComboInfo);

                TooltipElementContainer container = OnAddContainer(this._comboActionInfo.CommonInfo.transform);

                container.OnSetData(info.ComboActionDescription != null ? info.ComboActionDescription.Name.GetValue() : string.Empty, info.ComboActionDescription != null ? info.ComboActionDescription.Description.GetValue() : string.Empty, Localizing.Instance.UI_Tooltip_ComboAction_Title.GetValue(), index % 2 == 0);
                int count = info.ComboActionParams.Count;

                if (count == 0)
                {
                    OnSetAutoAction(info.AutoActionParams, container, isHideNextLevel);
                    count = info.AutoActionParams.Count;
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        MonsterTooltipType type = info.ComboActionParams[i].TooltipType;
                        string spriteName = info.ComboActionParams[i].SpriteName;
                        string title = info.ComboActionParams[i].Title.GetValue();
                        float number = MonsterTooltipGetter.GetNumberOnComboAction(type, this._monsterId, this._level);
                        // Only preview mode reuses the current value here; in every other case the
                        // level + 1 value is fetched.
                        float nextNumber = isHideNextLevel ? number : MonsterTooltipGetter.GetNumberOnComboAction(type, this._monsterId, this._level + 1);
                        int diff = (int) (nextNumber - number);

                        TooltipElement element = OnAddElement(container.gameObject.transform, i, -container.OnGetSize().y);
                        element.OnSetData(title, number.ToString(), spriteName);

                        if (diff != 0)
                        {
                            element.OnSetNextData(nextNumber.ToString(), this._isUpgradable);
                        }
                    }
                }

                float sizeY = Math.Abs(Mathf.CeilToInt(count / 2f) * (_tooltipElementSize.y + 10));
                startY += container.OnSetAddBackgroundSize(new Vector2(0, sizeY)).y;
                this._comboActionInfo.OnSetSize(container.OnGetSize().y);
            }

            // Brings the basic tab to the front, matching the panel that OnSetBasicInfo turned on.
            this.OnSetTabDepth(this._tabButtons[0]);
        }

        /// <summary>
        /// Fills a container with auto-action rows in the same way as the sling and combo loops;
        /// callers set their own count from autoActionParams for the height.
        /// </summary>
        private void OnSetAutoAction(List<MonsterTooltipInfo.TooltipInfo> autoActionParams, TooltipElementContainer elementContainer, bool isHideNextLevel)
        {
            int count = autoActionParams.Count;

            for (int i = 0; i < count; i++)
            {
                MonsterTooltipType type = autoActionParams[i].TooltipType;
                string spriteName = autoActionParams[i].SpriteName;
                string title = autoActionParams[i].Title.GetValue();
                float number = MonsterTooltipGetter.GetNumberOnAutoAction(type, this._monsterId, this._level);
                float nextNumber = isHideNextLevel ? number : MonsterTooltipGetter.GetNumberOnAutoAction(type, this._monsterId, this._level + 1);
                int diff = (int) (nextNumber - number);

                TooltipElement element = OnAddElement(elementContainer.gameObject.transform, i, -elementContainer.OnGetSize().y);
                element.OnSetData(title, number.ToString(), spriteName);

                if (diff != 0)
                {
                    element.OnSetNextData(nextNumber.ToString(), this._isUpgradable);
                }
            }
        }

        /// <summary>
        /// Adds the first tab, fills the header fields, and creates the HP, damage and
        /// summoner-damage rows in the basic panel. Returns the bottom edge of the lowest row plus
        /// 20.
        /// </summary>
        private float OnSetBasicInfo()
        {
            Toggle tabButton = this.OnAddTabButton(Localizing.Instance.GetValue("UI.Tooltip.Monster.BasicInfo.Title"));
            tabButton.onValueChanged.AddListener(OnShowBasicInfo);
            // Turning the toggle on fires OnShowBasicInfo through the listener if the clone was
            // off, so the basic panel is shown first.
            tabButton.isOn = true;

            // Extra downward shift applied to the three basic rows so they sit below the header
            // fields.
            const float POSITION_OFFSET = 30;

            Transform basic = this._basicInfo.CommonInfo.transform;
            ActorInfo info = StaticInfoManager.Instance.ActorInfos[this._monsterId];
            GradeModel grade = GradeInfo.Instance.GetInfo(info.MonsterGrade);

            ActorTable currentLevelTable = null;
            ActorTable nextLevelTable = null;

            // The card count and upgrade wiring are skipped in preview, so _isUpgradable stays
            // false there.
            if (!this._isHideNextLevel)
            {
                // Runs before any row calls OnSetNextData, so _isUpgradable is already set when
                // the rows read it.
                OnSetCountProgressBar(info.MonsterGrade);
            }

            var nextLevel = this._level + 1;

            // Mono stages read stats from MonoStaticInfoManager instead of StaticInfoManager; both
            // are keyed by (id, level).
            bool mono = MyInfo.Instance.IsMonoStage;

            if (mono == false)
            {
                currentLevelTable = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(this._monsterId, this._level));
                // Uses the same table at max level or in preview, so every difference below is 0.
                nextLevelTable = (this._isHideNextLevel || this._isMaxLevel) ? currentLevelTable : StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(this._monsterId, nextLevel));
            }
            else
            {
                currentLevelTable = MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(this._monsterId, this._level));
                nextLevelTable = (this._isHideNextLevel || this._isMaxLevel) ? currentLevelTable : MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(this._monsterId, this._level + 1));
            }

            // Each header field is optional, and unassigned ones are skipped.
            if(this._maxLevel != null)
            {
                _maxLevel.gameObject.SetActive(_isMaxLevel);
            }

            if(_icon != null)
            {
                this._icon.OnSet(this._monsterId);
            }

            if(_nameField != null)
            {
                this._nameField.text = info.CharacterName.GetValue();
            }

            if(_levelField != null)
            {
                // The level format receives the level and an empty string as its second argument.
                this._levelField.text = string.Format(Localizing.Instance.GetValue("UI.Tooltip.Level"), this._level, string.Empty);
            }

            if(_gradeField != null)
            {
                this._gradeField.text = string.Format(Localizing.Instance.GetValue("UI.Tooltip.Grade"), grade.Name);
                this._gradeField.color = grade.Color;
            }

            // An Unknown grade leaves the image at its prefab color.
            if(_gradeImage != null && info.MonsterGrade != MonsterGrade.Unknown)
            {
                this._gradeImage.color = grade.Color;
            }

            if(_size != null)
            {
                // The localization key is built from the size type as
                // "UI.Tooltip.Monster.SizeType." + type + ".Name".
                this._size.OnSetData(Localizing.Instance.UI_Tooltip_Monster_SizeType_Title.GetValue(), Localizing.Instance.GetValue(string.Concat("UI.Tooltip.Monster.SizeType.", info.PusingInfo.SizeType, ".Name")), string.Empty);
            }

            if(_monsterTooltipSizeTip != null)
            {
                this._monsterTooltipSizeTip.OnSetMessage(info.PusingInfo.SizeType);
            }

            if(_pickShotTurn != null)
            {
                this._pickShotTurn.OnSetData(Localizing.Instance.GetValue("UI.Tooltip.Monster.PickShotTurn.Title"), info.PickShotTurn.ToString(), string.Empty);
            }

            if(_reviveTurn != null)
            {
                this._reviveTurn.OnSetData(Localizing.Instance.UI_Tooltip_Monster_ReviveTurn_Title.GetValue(), info.ReviveTurn.ToString(), string.Empty);
            }

            // Grid slots: HP at index 0 is row 0, column 0; damage at index 1 is row 0, column 1;
            // summon at index 2 is row 1, column 0, so summon is the lowest row.
            TooltipElement damage = OnAddElement(basic, 1, 0);
            TooltipElement summon = OnAddElement(basic, 2, 0);

            TooltipElement hp = OnAddElement(basic.transform, 0, 0);
            if (hp != null)
                hp.OnSetData(Localizing.Instance.UI_Tooltip_Monster_HP_Title.GetValue(), currentLevelTable.Hp.ToString(), "CardAtlas_Tooltip_HP");
            hp.gameObject.transform.localPosition -= new Vector3(0, POSITION_OFFSET, 0);
            // A nonzero difference shows the next-level value beside the current one.
            float nextHp = nextLevelTable.Hp - currentLevelTable.Hp;
            if (nextHp != 0)
                if (hp != null)
                    hp.OnSetNextData(nextLevelTable.Hp.ToString(), this._isUpgradable);

            if (damage != null)
                damage.OnSetData(Localizing.Instance.GetValue("UI.Tooltip.Monster.HitDamage.Title"), currentLevelTable.HitDamage.ToString(), "CardAtlas_Tooltip_MonsterDamage");
            damage.gameObject.transform.localPosition -= new Vector3(0, POSITION_OFFSET, 0);
            float nextDamage = nextLevelTable.HitDamage - currentLevelTable.HitDamage;
            if (nextDamage != 0)
                if (damage != null)
                    damage.OnSetNextData(nextLevelTable.HitDamage.ToString(), this._isUpgradable);

            if (summon != null)
                summon.OnSetData(Localizing.Instance.UI_Tooltip_Monster_SummonerHitDamage_Title.GetValue(), currentLevelTable.SummonerHitDamage.ToString(), "CardAtlas_Tooltip_SummonerDamage");
            summon.gameObject.transform.localPosition -= new Vector3(0, POSITION_OFFSET, 0);
            float nextSummon = nextLevelTable.SummonerHitDamage - currentLevelTable.SummonerHitDamage;
            if (nextSummon != 0)
                if (summon != null)
                    summon.OnSetNextData(nextLevelTable.SummonerHitDamage.ToString(), this._isUpgradable);

            // Summon sits in the lowest row, so its |y| plus its height plus a 20 margin gives the
            // basic section's bottom. Example: y −150 with height 80 gives 250.
            return Mathf.Abs(summon.gameObject.transform.localPosition.y) + summon.GetComponent<RectTransform>().sizeDelta.y + 20;
        }

        /// <summary>
        /// Clones the template tab under the same parent and shifts it 200 right for each existing
        /// tab, so the third tab sits at the template's x + 400. The tab's index in _tabButtons is
        /// its creation order, which the tab handlers rely on.
        /// </summary>
        private Toggle OnAddTabButton(string title)
        {
            var copy = Instantiate(this._tabButton.gameObject, this._tabButton.gameObject.transform.parent.gameObject.transform).GetComponent<Toggle>();

            copy.gameObject.transform.Find("Text").GetComponent<Text>().text = title;

            Vector3 pos = copy.gameObject.transform.localPosition;
            pos.x += 200 * _tabButtons.Count;
            copy.gameObject.transform.localPosition = pos;

            copy.gameObject.SetActive(true);
            this._tabButtons.Add(copy);

            return copy;
        }

        /// <summary>
        /// Clones the stat template, places it in the grid and activates it.
        /// </summary>
        private TooltipElement OnAddElement(Transform parent, int displayIndex, float startY)
        {
            GameObject copy = Instantiate(_tooltipElement.gameObject, parent);
            copy.transform.localPosition = GetPosToIndex(displayIndex, startY);
            copy.SetActive(true);

            // Overwrites the parent's height with the new element's local y, so the parent's size
            // follows the most recently placed element.
            Vector3 parentSize = parent.gameObject.GetComponent<RectTransform>().sizeDelta;
            parentSize.y = copy.transform.localPosition.y;
            parent.gameObject.GetComponent<RectTransform>().sizeDelta = parentSize;

            return copy.GetComponent<TooltipElement>();
        }

        /// <summary>
        /// Clones the container template at the parent's origin and activates it.
        /// </summary>
        private TooltipElementContainer OnAddContainer(Transform parent, float startY = 0)
        {
            GameObject copy = Instantiate(this._InfoContainer.gameObject, parent);
            copy.transform.localPosition = Vector3.zero;
            copy.SetActive(true);

            return copy.GetComponent<TooltipElementContainer>();
        }

        /// <summary>
        /// Maps a list index to a local position in a grid of colum columns, 2 by default.
        /// </summary>
        private Vector3 GetPosToIndex(int index, float startY = 0, int colum = 2)
        {
            Vector2 size = this._tooltipElementSize;
            float spacingX = _tooltipElement.GetSpacing().x;
            float spacingY = _tooltipElement.GetSpacing().y;

            // Integer division already truncates, so row is index / colum; CeilToInt of a whole
            // number leaves it unchanged.
            int row = Mathf.CeilToInt(index / colum);

            int newIndex = Mathf.CeilToInt(index % colum);

            // Example with colum 2: index 3 gives row 1, column 1, so x = size.x + 2 × spacingX
            // and y = startY − (size.y + spacingY).
            float x = (size.x + spacingX) * newIndex + spacingX;
            float y = -(size.y + spacingY) * row + startY;

            return new Vector3(x, y, 0);
        }

        /// <summary>
        /// Fills the count bar, cost and reward text for upgrading from the current level, and
        /// wires the upgrade button's click.
        /// </summary>
        private void OnSetCountProgressBar(MonsterGrade grade)
        {
            var nextLevelNeedCount = 0;
            var cost = 0;

            // At max level only the count text is cleared, and no listener is added.
            if (this._isMaxLevel)
            {
                _cardCountField.text = string.Empty;
            }
            else
            {
                var levelUpInfo = StaticInfoManager.Instance.LevelUpInfo(grade, this._level);
                nextLevelNeedCount = levelUpInfo.MonsterCount;
                cost = levelUpInfo.Gold;

                // With too few cards, the button is shown disabled and a click only shows a
                // message with the shortfall; for example, 10 needed and 7 owned gives 3.
                if (nextLevelNeedCount > this._count)
                {
                    this._isUpgradable = false;
                    _upgradeButton.GetComponent<UpgradeButton>().OnSetDisable();
                    _upgradeButton.onClick.AddListener(() =>
                    {
                        SystemMessage systemMessage = Instantiate(this._systemMessage.gameObject, this._systemMessageContainer.transform).GetComponent<SystemMessage>();
                        systemMessage.OnShow(string.Format(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughCard"), (nextLevelNeedCount - this._count)));
                    });
                }
                else
                {
                    // With enough cards, a click goes to OnUpgrade with this level's gold cost.
                    this._isUpgradable = true;
                    _upgradeButton.GetComponent<UpgradeButton>().OnSetAble();
                    _upgradeButton.onClick.AddListener(() =>
                    {
                        OnUpgrade(cost);
                    });
                }
                _upgradeButton.GetComponent<UpgradeButton>().OnSetCost(cost);
                if (this._cardCountField != null)
                {
                    this._cardCountField.text = string.Format("{0}/{1}", this._count, nextLevelNeedCount);
                }
                if (this._upgradeRewardTextField != null)
                {
                    this._upgradeRewardTextField.text = "x" + levelUpInfo.Exp;
                }
                if (this._cardCountProgressBar != null)
                {
                    // Example: 7 of 10 gives 0.7 and a blue bar. Unity clamps fillAmount to 0..1,
                    // so owning more cards than needed also reads 1, which turns the bar green and
                    // shows the upgrade effect.
                    this._cardCountProgressBar.fillAmount = (float)this._count / (float)nextLevelNeedCount;
                    this._cardCountProgressBar.color = this._cardCountProgressBar.fillAmount == 1 ? new Color32(37, 197, 33, 255) : new Color32(0, 153, 255, 255);
                    if (this._upgradeEffect != null)
                    {
                        this._upgradeEffect.SetActive(this._cardCountProgressBar.fillAmount == 1);
                    }
                }
            }
        }

        #region 버튼 리스너

        /// <summary>
        /// Passes the id to the use callback, then closes the popup.
        /// </summary>
        private void OnUse()
        {
            this.OnUseButtonClick(this._monsterId);
            this.Close();
        }

        /// <summary>
        /// Upgrades with gold when enough is held; otherwise offers to cover the shortfall in
        /// jewels.
        /// </summary>
        private void OnUpgrade(int cost)
        {
            var answerCost = 0;
            var playerInfo = LobbyModel.Instance.NumericPlayerInfo;
            if (playerInfo.Gold < cost)
            {
                // The shortfall stays 0 when gold covers the cost.
                answerCost = cost - playerInfo.Gold;
            }
            if (answerCost <= 0)
            {
                this.RequestLevelUp();
            }
            else
            {
                // The gold shortfall is converted to jewels and rounded up; for example, 250 gold
                // at a rate of 0.02 is 5 jewels.
                var needJewel = Mathf.CeilToInt(answerCost * StaticInfoManager.Instance.GameLogicInfo.Numerics.GoldJewelExchange);
                System.Text.StringBuilder AnswerCostMessage = new System.Text.StringBuilder();
                AnswerCostMessage.Append(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Description") + "\n");

                AnswerCostMessage.Append(string.Format(Localizing.Instance.GetValue("NotEnough.Gold"), answerCost));

                var messageBox = BuyMessageBox.OnShow();
                messageBox.AddButton(needJewel.ToString(), PaymentType.Jewel).onClick.AddListener(() =>
                {
                    // Checked at click time against the current jewel count.
                    if (needJewel > LobbyModel.Instance.NumericPlayerInfo.Jewel)
                    {
                        //보석이 부족합니다. 구매하시겠습니까?
                        var needJewelMessageBox = MessageBox.Instance;
                        // With too few jewels, a message box offering the shop replaces the buy
                        // box.
                        needJewelMessageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), () =>
                        {
                            this.GotoShop(needJewelMessageBox);
                        });
                        needJewelMessageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
                        messageBox.Close();
                    }
                    else
                    {
                        //보석으로 승급 처리
                        RequestLevelUp(true);
                        messageBox.Close();
                    }
                });
                //골드가 부족합니다.
                messageBox.OnSetMessage(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Title"), AnswerCostMessage.ToString());
            }

        }

        /// <summary>
        /// Closes the message box and this popup, then requests a move to the shop menu.
        /// </summary>
        void GotoShop(MessageBox messageBox)
        {
            messageBox.Close();
            this.Close();
            Events.EventSystem.Instance.SendMessage(Events.EventAttributeType.OnMoveMenu, new Events.OnMoveMenuParam(BottomMenu.SceneName.Shop, 2));
        }

        /// <summary>
        /// Sends the level-up request through a LobbyHandler found in the scene, with isJewel
        /// marking jewel payment. The popup closes either way, including when no handler is found.
        /// </summary>
        private void RequestLevelUp(bool isJewel = false)
        {
            LobbyHandler handler = FindObjectOfType<LobbyHandler>();
            if(handler != null)
            {
                handler.LevelUpMonster(this._monsterId, isJewel);
            }
            
            this.Close();
        }

        #endregion

        #region 버튼 노출

        /// <summary>
        /// The button is hidden when the monster is already in the current deck, is at level 0, or
        /// is shown in preview; otherwise a click runs OnUse.
        /// </summary>
        void OnSetUseButton()
        {
            if(this._isUse || this._level == 0 || this._isHideNextLevel)
            {
                this._useButton.gameObject.SetActive(false);
                return;
            }
            _useButton.onClick.AddListener(OnUse);
        }

        /// <summary>
        /// Hides the upgrade button and the reward row at max level or in preview. The card count
        /// row stays visible at max level with empty text and is hidden only in preview.
        /// </summary>
        void OnSetUpgradeButton()
        {
            if(this._isMaxLevel || this._isHideNextLevel)
            {
                this._upgradeButton.gameObject.SetActive(false);
                this._upgradeRewardTextField.gameObject.transform.parent.gameObject.SetActive(false);
                if(!this._isMaxLevel)
                {
                    this._cardCountField.gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        #endregion

        #region 정보보기 토글 버튼

        /// <summary>
        /// Video paths played by the sling and combo tabs, set in OnSetToolTip from actor info.
        /// </summary>
        private string _slingActionVideoUrl;
        private string _comboActionVideoUrl;
        /// <summary>
        /// Filled once in Init with the basic, sling and combo panels.
        /// </summary>
        private List<MonsterTooltipElement> _infoContainer = new List<MonsterTooltipElement>();

        
        /// <summary>
        /// Tab clones in creation order: index 0 is basic, followed by sling and/or combo.
        /// </summary>
        private List<Toggle> _tabButtons = new List<Toggle>();

        private TooltipVideoPlayer _videoPlayer;
        /// <summary>
        /// Draws the chosen tab above the others. The reverse loop leaves the siblings reversed, so
        /// tabs A, B, C end up as C, B, A and earlier tabs overlap later ones; the chosen tab then
        /// moves to the end and draws on top.
        /// </summary>
        void OnSetTabDepth(Toggle button)
        {
            for(int i = this._tabButtons.Count - 1; i >= 0; i--)
            {
                this._tabButtons[i].gameObject.transform.SetAsLastSibling();
            }
            button.gameObject.transform.SetAsLastSibling();
        }

        /// <summary>
        /// Toggles fire both when turning on and off; only the tab turning on acts. The basic panel
        /// stops the video.
        /// </summary>
        void OnShowBasicInfo(bool isOn)
        {
            if(!isOn)
            {
                return;
            }

            for(int i = 0; i < this._infoContainer.Count; i++)
            {
                this._infoContainer[i].gameObject.SetActive(this._infoContainer[i] == this._basicInfo);
            }
            this._videoPlayer.Stop();
            this.OnSetTabDepth(this._tabButtons[0]);
        }
        void OnShowSlingInfo(bool isOn)
        {
            if (!isOn)
            {
                return;
            }

            for (int i = 0; i < this._infoContainer.Count; i++)
            {
                this._infoContainer[i].gameObject.SetActive(this._infoContainer[i] == this._slingActionInfo);
            }
            this._videoPlayer.Play(_slingActionVideoUrl);
            // The sling tab is added right after basic, so it is index 1 whenever it exists.
            this.OnSetTabDepth(this._tabButtons[1]);
        }
        void OnShowComboInfo(bool isOn)
        {
            if (!isOn)
            {
                return;
            }

            for (int i = 0; i < this._infoContainer.Count; i++)
            {
                this._infoContainer[i].gameObject.SetActive(this._infoContainer[i] == this._comboActionInfo);
            }
            this._videoPlayer.Play(_comboActionVideoUrl);
            // The combo tab is always the last one added, whether or not a sling tab exists.
            this.OnSetTabDepth(this._tabButtons[this._tabButtons.Count - 1]);
        }
        #endregion

        private int _monsterId;
        private int _level;
        /// <summary>
        /// Owned card count, set only in OnShow.
        /// </summary>
        private int _count;

        private bool _isUse;
        private bool _isMaxLevel;
        private bool _isHideNextLevel;
        /// <summary>
        /// Set by OnSetCountProgressBar and passed by the rows to OnSetNextData.
        /// </summary>
        private bool _isUpgradable;

        private Vector2 _tooltipElementSize;
    }
}
