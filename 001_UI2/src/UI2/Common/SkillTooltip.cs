/*
 * Shows a popup for one skill: header info, a grid of stat values with next-level values, the
 * monsters the skill applies to, a description block, an explanation video, and use and upgrade
 * buttons. OnShow reads the skill's deck entry and static data, then runs OnSetToolTip,
 * OnSetUseButton and OnSetUpgradeButton in that order. Those steps share state through private
 * fields such as _level, _count, _isSummoner, _isMaxLevel and _isUpgradable. The layout clones
 * template elements into _commonInfoContainer, placing them by a shared _rowCount, and the
 * measured height sizes that container. An upgrade click goes through OnUpgrade, which compares
 * the cost with gold or elixir and then either requests the level-up or offers a jewel purchase.
 */
using System.Collections.Generic;
using System.Text;
using Common.SkillTooltip;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using Net.WWW.Model;
using UI2.Lobby;
using UI2.Lobby.Deck;
using UI2.Lobby.Models;
using UI2.Lobby.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Utility;
using Common.StaticData;
using UI2.Common;

namespace UI2.Common
{
    /// <summary>
    /// Popup that fills itself from a skill id; OnShow must set the shown skill's fields before any
    /// layout step reads them.
    /// </summary>
    public class SkillTooltip : PopupController
    {
        #region 클래스 선언
        /// <summary>
        /// Raised only for summoner skills, by RequestLevelUp; other skills are upgraded through
        /// the lobby handler instead.
        /// </summary>
        public class OnRequestUpgradeEvent : UnityEvent<int, bool>
        {
        } //업그레이드 요청을 보낸다. (skillId, isJewel)
        #endregion

        #region 인스펙터 정의
        [SerializeField]
        private Icon _icon;

        [SerializeField]
        private Text _nameField;

        [SerializeField]
        private Text _gradeField;

        [SerializeField]
        private Text _cardCountField;

        [SerializeField]
        private Text _levelField;

        [SerializeField]
        private Text _targetField;

        [SerializeField]
        private Image _cardCountProgressBar;

        [SerializeField]
        private TooltipElement _usingMana;

        [SerializeField]
        private TooltipElement _coolTimeTurn;

        [SerializeField]
        private TooltipElement _kind;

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

        [SerializeField]
        private GameObject _commonInfoContainer;

        /// <summary>
        /// Template for the description block; OnAddContainer clones it into _commonInfoContainer
        /// below the stat grid.
        /// </summary>
        [SerializeField]
        private TooltipElementContainer _InfoContainer;

        /// <summary>
        /// Template for each stat cell in the two-column grid. Its RectTransform height is also
        /// used to measure the monster title row.
        /// </summary>
        [SerializeField]
        private TooltipElement _tooltipElement;

        /// <summary>
        /// Template for one monster head icon; these are laid out eight per row.
        /// </summary>
        [SerializeField]
        private TooltipElement _applyMonsterElement;

        [SerializeField]
        private TooltipElement _applyMonsterTitle;

        [SerializeField]
        private Image _gradeImage;

        [SerializeField]
        private GameObject _maxLevel;

        [SerializeField]
        private Text _upgradeRewardTextField;

        /// <summary>
        /// Template cloned into _systemMessageContainer each time the upgrade button is clicked
        /// without enough cards.
        /// </summary>
        [SerializeField]
        private SystemMessage _systemMessage;

        [SerializeField]
        private GameObject _systemMessageContainer;

        [SerializeField]
        private RawImage _video;

        [SerializeField]
        private SkillTooltipCastTypeTip _skillTooltipCastTypTip;

        [SerializeField]
        private GameObject _requireAccountLevelUp;

        [SerializeField]
        private GameObject _upgradeEffect;
        #endregion

        #region 멤버 변수
        /// <summary>
        /// Stat cells per row. OnSetSkillTooltipInfo restores _columCount to this value before
        /// every layout.
        /// </summary>
        private const int DEFAULT_COLUMN_COUNT = 2;
        /// <summary>
        /// The monster id is appended to this prefix to form the sprite name, e.g. id 12 gives
        /// "MonsterAtlas_head_12".
        /// </summary>
        private const string MONSTER_HEAD_SPRITE_NAME = "MonsterAtlas_head_";
        /// <summary>
        /// Gap added below the lowest element when the stat and monster block's height is measured.
        /// </summary>
        private const float CATEGORY_INTERVAL = 20f;
        /// <summary>
        /// Vertical offset subtracted from every element of the stat and monster block, and also
        /// its height when that block is empty.
        /// </summary>
        private const float TOP_START_POS = 30f;
        /// <summary>
        /// Progress bar fill colours: the first when the card count meets the requirement, the
        /// second while it is still short. The third replaces either one for skills whose
        /// OwnerActorId is nonzero.
        /// </summary>
        private static readonly Color32 HAS_ENOUGH_PROGRESS_BAR_COLOR = new Color32(37, 197, 33, 255);
        private static readonly Color32 INSUFFICIENT_PROGRESS_BAR_COLOR = new Color32(0, 153, 255, 255);
        private static readonly Color32 MONSTER_SKILL_PROGRESSBAR_COLOR = new Color32(255, 51, 0, 255);

        /// <summary>
        /// Set by the caller; OnUse invokes it with the shown skill id and then closes the popup.
        /// </summary>
        public System.Action<int> OnUseButtonClick;

        public OnRequestUpgradeEvent OnRequestUpgrade = new OnRequestUpgradeEvent();

        private Color32 _upgradableProgressBarColor = new Color32(8, 227, 0, 255);
        private Color32 _normalProgressBarColor = new Color32(0, 121, 206, 255);
        private Color32 _maxProgressBarColor = new Color32(255, 0, 248, 255);

        /// <summary>
        /// Column count for the current section. OnSetSkillTooltipInfo changes it from 2 to 1 and
        /// then to 8; each element's column index is taken modulo this value.
        /// </summary>
        private int _columCount = 2;
        #endregion

        #region 프로퍼티
        private static SkillTooltip _instance;
        /// <summary>
        /// Lazily loads the tooltip prefab from the bundle and clones it on first access. OnDestroy
        /// clears the field, so the next access builds a fresh copy.
        /// </summary>
        public static SkillTooltip Instance
        {
            get
            {
                if (_instance == null)
                {
                    var obj = Instantiate(BundleManager.Load<GameObject>("ui2/common:SkillTooltip"));
                    _instance = obj.GetComponent<SkillTooltip>();
                }

                return _instance;
            }
        }

        public bool IsMaxLevel
        {
            get { return _isMaxLevel; }
        }
        #endregion

        #region 유니티에서 제공하는 함수
        #endregion

        #region 상속에 의해 오버라이드된 함수
        #endregion

        #region 인스턴스화 함수
        /// <summary>
        /// Wires both close buttons and creates the video player. It runs on the first OnShow, or
        /// from OnSetToolTip when no video player exists yet.
        /// </summary>
        private void OnInit()
        {
            if (_closeButton != null)
            {
                _closeButton.onClick.AddListener(Close);
            }
            if (_bgButton != null)
            {
                _bgButton.onClick.AddListener(Close);
            }
            _videoPlayer = new TooltipVideoPlayer(_video);
            if (_requireAccountLevelUp != null)
            {
                _requireAccountLevelUp.SetActive(false);
            }
        }

        /// <summary>
        /// Plays the hide sound and unregisters from the back-button stack before destroying.
        /// </summary>
        public void Close()
        {
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.CommonPopupHideSfxPath);
            GameManager.Instance.BackButtonController?.OnRemoveBack(Close);
            // For summoner skills the grandparent object is destroyed instead, which also destroys
            // this object as its descendant.
            if (_isSummoner)
            {
                if (transform.parent != null && transform.parent.parent != null)
                {
                    Destroy(transform.parent.parent.gameObject);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Used when OnShow is called again on a live popup. It removes every element from the
        /// previous layout and drops button listeners, so handlers do not pile up across shows.
        /// </summary>
        private void OnReset()
        {
            // Destroy takes effect at the end of the frame, so the old children still exist while
            // the new layout is added in the same call.
            foreach (Transform obj in _commonInfoContainer.transform)
            {
                Destroy(obj.gameObject);
            }
            _upgradeButton.onClick.RemoveAllListeners();
            _useButton.onClick.RemoveAllListeners();
        }
        #endregion

        #region 이벤트 핸들러
        #endregion

        #region 공개 메소드
        /// <summary>
        /// Shows the current state of a skill the player owns. The id must be present in
        /// DeckModel.SkillList, because the found model is dereferenced right away.
        /// </summary>
        public void OnShow(int id)
        {
            // A _skillId of 0 means the popup has not shown anything yet. Only then are the close
            // buttons wired and the back handler registered; later calls just reset the previous
            // layout.
            if (_skillId != 0)
                OnReset();
            else
            {
                OnInit();
                GameManager.Instance.BackButtonController.OnAddBack(Close);
            }
            _skillId = id;
            var skillModel = DeckModel.Instance.SkillList.Find(x => x.Id == id);
            var info = StaticInfoManager.Instance.SkillInfos[id];
            _level = skillModel.Level;

            //인게임 초기 세팅 스킬일 경우, 1레벨 기준으로 보여줌
            if (_level == 0)
            {
                OnShowLevelInfo(id, 1);
                return;
            }

            _count = skillModel.Count;
            _isSummoner = skillModel.IsSummonerSkill;

            if (_isSummoner)
            {
                // A summoner skill counts as in use when its owner actor is in the current deck's
                // slots; any other skill counts when its own id is.
                _isUse = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData.ContainsValue(info.OwnerActorId);
                // A summoner skill is at max level when no level-up entry exists for its current
                // level. Any other skill is at max level when its level equals the maximum for its
                // grade.
                _isMaxLevel = !StaticInfoManager.Instance.SummonerSkillLevelUpInfos.Exist(skillModel.Level);
            }
            else
            {
                _isUse = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SlotData.ContainsValue(id);
                _isMaxLevel = _level == StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(skillModel.Grade);
            }
            // OnSetToolTip runs first because it sets _isUpgradable, which is read while the stat
            // grid is built. OnSetUpgradeButton may then hide rows that the progress bar step
            // filled.
            OnSetToolTip();
            OnSetUseButton();
            OnSetUpgradeButton();
        }

        /// <summary>
        /// Preview mode for a given level. Setting _isHideNextLevel skips the progress bar, shows
        /// no next-level values and hides the use and upgrade buttons.
        /// </summary>
        public void OnShowLevelInfo(int id, int level)
        {
            GameManager.Instance.BackButtonController.OnAddBack(Close);
            _skillId = id;
            _level = level;
            _isHideNextLevel = true;
            OnSetToolTip(_isHideNextLevel);
            OnSetUseButton();
            OnSetUpgradeButton();
        }

        private void OnSetToolTip(bool isHideNextLevel = false)
        {
            if (_requireAccountLevelUp != null)
            {
                _requireAccountLevelUp.SetActive(false);
            }
            
            var info = StaticInfoManager.Instance.SkillInfos[_skillId];
            var isMono = MyInfo.Instance.IsMonoStage;
            var tooltipNumbers = SkillTooltipManager.Instance.GetTooltipNumbers(_skillId, _level, isMono);
            // When next-level values are hidden or the skill is at max level, the current numbers
            // are reused. Every difference then comes out as 0 and no next value is drawn.
            var nextTooltipNumbers = isHideNextLevel || _isMaxLevel ? tooltipNumbers : SkillTooltipManager.Instance.GetTooltipNumbers(_skillId, _level + 1, isMono);
            var integerList = SkillTooltipManager.Instance.GetIntegerList(_skillId, _level, isMono);

            // The progress bar is set before the grid is built because it decides _isUpgradable,
            // which is passed to each cell's next-level display.
            if (!isHideNextLevel)
            {
                if (_isSummoner)
                {
                    OnSetSummonerLevelInfo(_level, _count);
                }
                else
                {
                    OnSetCountProgressBar(info.SkillGrade);
                }
            }
            
            OnSetBasicInfo(info);
            // The stat block's height is where the description container starts, and adding the
            // description height gives the content size. E.g. a block height of 210 and a
            // description height of 150 make sizeDelta.y 360.
            var height = OnSetSkillTooltipInfo(tooltipNumbers, integerList, nextTooltipNumbers);
            var descEndY = OnSetDesc(info, height);
            var rect = _commonInfoContainer.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, height + descEndY);

            _videoUrl = info.ExplanationVideoPath;
            
            // The video player is missing when OnShowLevelInfo is the first call on this instance;
            // OnInit creates it here and wires the close buttons too.
            if (_videoPlayer == null)
            {
                OnInit();
            }
            _videoPlayer.Play(_videoUrl);
        }

        /// <summary>
        /// Fills the card counter, the progress bar and the upgrade button for a regular skill.
        /// E.g. 3 of 5 cards shows "3/5", a fill of 0.6 and the shortfall colour; a click then
        /// reports that 2 more cards are needed.
        /// </summary>
        public void OnSetCountProgressBar(MonsterGrade grade)
        {
            int nextLevelNeedCount = 0;
            var nextLevelNeedGold = 0;

            if (_isMaxLevel)
            {
                _cardCountField.text = string.Empty;
                _upgradeButton.gameObject.SetActive(false);
                if (_cardCountProgressBar != null)
                {
                    _cardCountProgressBar.fillAmount = 1;
                }
                _isUpgradable = false;
            }
            else
            {
                // The level-up entry for the current grade and level gives the cards and gold
                // needed to reach the next level.
                var levelUpInfo = StaticInfoManager.Instance.LevelUpInfo(grade, _level);
                nextLevelNeedCount = levelUpInfo.MonsterCount;
                nextLevelNeedGold = levelUpInfo.Gold;

                if (nextLevelNeedCount > _count)
                {
                    _upgradeButton.GetComponent<UpgradeButton>().OnSetDisable();
                    _upgradeButton.onClick.AddListener(() =>
                    {
                        var systemMessage = Instantiate(_systemMessage.gameObject,
                            _systemMessageContainer.transform).GetComponent<SystemMessage>();

                        // _count is read when the click happens, while nextLevelNeedCount is the
                        // value captured when the listener was added.
                        systemMessage.OnShow(string.Format(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughCard"),
                            nextLevelNeedCount - _count));
                    });
                    _isUpgradable = false;
                }
                else
                {
                    _upgradeButton.GetComponent<UpgradeButton>().OnSetAble();
                    _upgradeButton.onClick.AddListener(() =>
                    {
                        // The cost is parsed back from _upgradeCostField's text when the click
                        // happens, not taken from nextLevelNeedGold.
                        OnUpgrade(_isSummoner, int.Parse(_upgradeCostField.text));
                    });
                    _isUpgradable = true;
                }

                if (_cardCountField != null)
                {
                    _cardCountField.text = string.Format("{0}/{1}", _count, nextLevelNeedCount);
                }

                _upgradeButton.GetComponent<UpgradeButton>().OnSetCost(nextLevelNeedGold);

                if (_upgradeRewardTextField != null)
                {
                    _upgradeRewardTextField.text = "x" + levelUpInfo.Exp;
                }

                if (_cardCountProgressBar != null)
                {
                    // Image.fillAmount is clamped to 0..1, so any count at or above the
                    // requirement yields exactly 1. E.g. 7/5 still turns on the full colour and
                    // the upgrade effect.
                    _cardCountProgressBar.fillAmount = (float)_count / (float)nextLevelNeedCount;

                    _cardCountProgressBar.color = _cardCountProgressBar.fillAmount == 1
                        ? HAS_ENOUGH_PROGRESS_BAR_COLOR
                        : INSUFFICIENT_PROGRESS_BAR_COLOR;

                    if (_upgradeEffect != null)
                    {
                        _upgradeEffect.SetActive(_cardCountProgressBar.fillAmount == 1);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the header fields from static skill data. Each field is null-checked, so prefabs
        /// that leave some of them unassigned still work.
        /// </summary>
        private void OnSetBasicInfo(SkillInfo skillInfo)
        {
            var gradeInfo = GradeInfo.Instance.GetInfo(skillInfo.SkillGrade);

            if (_maxLevel != null)
            {
                _maxLevel.gameObject.SetActive(_isMaxLevel);
            }

            if (_icon != null)
            {
                _icon.OnSet(_skillId, false);
            }

            if (_nameField != null)
            {
                _nameField.text = skillInfo.Name.GetValue();
            }

            if (_levelField != null)
            {
                // The level text format receives the level and an empty string as its second
                // argument.
                _levelField.text = string.Format(Localizing.Instance.GetValue("UI.Tooltip.Level"), _level, string.Empty);
            }

            if (_gradeImage != null)
            {
                // Common-grade skills keep the grade image's prefab colour; every other grade is
                // tinted with its grade colour.
                if (skillInfo.SkillGrade != MonsterGrade.Common)
                {
                    _gradeImage.color = gradeInfo.Color;
                }
            }
            
            if (_coolTimeTurn != null)
            {
                _coolTimeTurn.OnSetData(Localizing.Instance.UI_Tooltip_Skill_CoolTimeTurn_Title.GetValue(), skillInfo.CoolTimeTurn.ToString(), string.Empty);
            }

            if (_usingMana != null)
            {
                _usingMana.OnSetData(Localizing.Instance.UI_Tooltip_Skill_UsingCost_Title.GetValue(), skillInfo.UsingCost.ToString(), string.Empty);
            }

            var instantSkillTypeText =
                skillInfo.IsTrap
                    ? Localizing.Instance.UI_Tooltip_Skill_CastType_Reserve_Name.GetValue()
                    : Localizing.Instance.UI_Tooltip_Skill_CastType_Insant_Name.GetValue();

            if (_kind != null)
            {
                _kind.OnSetData(Localizing.Instance.UI_Tooltip_Skill_CastType_Title.GetValue(), instantSkillTypeText, string.Empty);
            }

            if (_skillTooltipCastTypTip != null)
            {
                _skillTooltipCastTypTip.OnSetMessage(skillInfo.IsTrap
                    ? Localizing.Instance.GetValue("UI.Tooltip.Skill.CastType.Reserve.Desc")
                    : Localizing.Instance.GetValue("UI.Tooltip.Skill.CastType.Insant.Desc"));
            }

            if (_gradeField != null)
            {
                _gradeField.text = string.Format(Localizing.Instance.GetValue("UI.Tooltip.Grade"), gradeInfo.Name);
                _gradeField.color = gradeInfo.Color;
            }

            if (_targetField != null)
            {
                _targetField.text = skillInfo.CastType_Tooltip.GetValue();
            }

            // This runs after the progress bar step, so for skills with a nonzero OwnerActorId it
            // overrides the fill colour that step chose.
            if (_cardCountProgressBar != null && skillInfo.OwnerActorId != 0)
            {
                _cardCountProgressBar.color = MONSTER_SKILL_PROGRESSBAR_COLOR;
            }
        }

        /// <summary>
        /// Adds the description block at the given vertical offset and returns the height that the
        /// container reports for its content. Summoner skills use a different title key.
        /// </summary>
        private float OnSetDesc(SkillInfo skillInfo, float height)
        {
            var container = OnAddContainer(height);

            var title = Localizing.Instance.GetValue("UI.Tooltip.Skill.Desc.Title");
            if (_isSummoner)
            {
                title = Localizing.Instance.GetValue("UI.Tooltip.SommonerSkill.Desc.Title");
            }

            var targetText = string.Format("{0} : {1}", Localizing.Instance.GetValue("UI.Tooltip.Skill.CastTarget.Title"), skillInfo.CastType_Tooltip.GetValue());
            var descHeight = container.OnSetData(
                title,
                skillInfo.DescText.GetValue(),
                targetText,
                false);

            return descHeight;
        }

        /// <summary>
        /// Lays out stat cells two per row, then optionally a title and eight monster heads per
        /// row. It returns the bottom edge of the last element placed. Element positions come from
        /// GetPosToIndex, using the shared _rowCount.
        /// </summary>
        private float OnSetSkillTooltipInfo(List<KeyValuePair<SkillTooltipType, float>> tooltipNumbers, List<KeyValuePair<SkillTooltipType, List<int>>> integerList, List<KeyValuePair<SkillTooltipType, float>> nextTooltipNumbers)
        {
            var tooltipInfos = StaticInfoManager.Instance.SkillTooltipInfos[_skillId].TooltipParams;
            var tooltipTypeList = new List<SkillTooltipType>();
            var categoryHeight = TOP_START_POS;
            // yPos stays at TOP_START_POS, so every element is shifted down by the same 30 units.
            var yPos = categoryHeight;
            for (int i = 0; i < tooltipInfos.Count; i++)
            {
                tooltipTypeList.Add(tooltipInfos[i].TooltipType);
            }

            _rowCount = 0;
            _columCount = DEFAULT_COLUMN_COUNT;
            for (int i = 0; i < tooltipNumbers.Count; i++)
            {
                var type = tooltipNumbers[i].Key;
                var tooltipInfo = tooltipInfos.Find(e => e.TooltipType == type);
                if (tooltipInfo == null)
                {
                    continue;
                }
                // A new row starts when i reaches a multiple of the column count. Entries skipped
                // above still advance i, so their grid slot stays empty.
                if (i != 0 && i % _columCount == 0)
                {
                    _rowCount++;
                }
                var spriteName = tooltipInfo.SpriteName;
                var title = tooltipInfo.Title == null ? Localizing.Instance.GetValue("UI.Tooltip.Skill." + type + ".Title") : tooltipInfo.Title.GetValue();
                var value = tooltipNumbers[i].Value;

                // If the type is absent from the next-level list, Find yields a default pair whose
                // value is 0.
                var nextValue = nextTooltipNumbers.Find(x => x.Key == type).Value;
                var valueDiff = nextValue - value;
                var obj = OnAddElement(_tooltipElement, _commonInfoContainer.gameObject.transform, Mathf.CeilToInt(i % _columCount));
                obj.OnSetData(title, value.ToString(tooltipInfo.NumberForamt), spriteName);
                obj.gameObject.transform.localPosition -= new Vector3(0, yPos, 0);
                // The measured height is overwritten on each cell, so it ends at the bottom of the
                // last cell placed. E.g. height 60, spacing 10, i=2: row 1 gives y=-70, minus 30
                // is -100, so the height becomes 100+60+20=180.
                categoryHeight = Mathf.Abs(obj.gameObject.transform.localPosition.y) + _tooltipElement.GetComponent<RectTransform>().sizeDelta.y + CATEGORY_INTERVAL;
                // Only values that change at the next level get a second value, and _isUpgradable
                // is passed along with it.
                if (valueDiff != 0)
                {
                    obj.OnSetNextData(nextValue.ToString(tooltipInfo.NumberForamt), _isUpgradable);
                }
            }

            // Moves past the last grid row so the monster title starts on a fresh row in column 0.
            _rowCount++;
            _columCount = 1;
            if (tooltipTypeList.Contains(SkillTooltipType.ApplyMonsterIds))
            {
                var tooltipInfo = tooltipInfos.Find(e => e.TooltipType == SkillTooltipType.ApplyMonsterIds);
                var integerIndex = integerList.FindIndex(e => e.Key == SkillTooltipType.ApplyMonsterIds);
                if (integerIndex != -1)
                {
                    var integers = integerList[integerIndex].Value;
                    var titleObj = OnAddElement(_applyMonsterTitle, _commonInfoContainer.gameObject.transform, 0);
                    var title = tooltipInfo.Title == null ? Localizing.Instance.GetValue("UI.Tooltip.Skill." + SkillTooltipType.ApplyMonsterIds + ".Title") : tooltipInfo.Title.GetValue();
                    titleObj.OnSetData(title, string.Empty, string.Empty);
                    titleObj.gameObject.transform.localPosition -= new Vector3(0, yPos, 0);
                    categoryHeight = Mathf.Abs(titleObj.gameObject.transform.localPosition.y) + _tooltipElement.GetComponent<RectTransform>().sizeDelta.y + CATEGORY_INTERVAL;
                    _rowCount++;
                    _columCount = 8;
                    // With 10 monsters, heads 0 to 7 fill one row and heads 8 and 9 start the
                    // next.
                    for (int j = 0; j < integers.Count; j++)
                    {
                        if (j != 0 && j % _columCount == 0)
                        {
                            _rowCount++;
                        }

                        var obj = OnAddElement(_applyMonsterElement, _commonInfoContainer.gameObject.transform, Mathf.CeilToInt(j % _columCount));
                        obj.OnSetData(string.Empty, string.Empty, MONSTER_HEAD_SPRITE_NAME + integers[j]);
                        obj.gameObject.transform.localPosition -= new Vector3(0, yPos, 0);
                        categoryHeight = Mathf.Abs(obj.gameObject.transform.localPosition.y) + _applyMonsterElement.GetComponent<RectTransform>().sizeDelta.y + CATEGORY_INTERVAL;
                    }
                }
            }

            // If no cell or monster head was placed, this is still TOP_START_POS.
            return categoryHeight;
        }
        
        /// <summary>
        /// 0 until the first OnShow; that is how OnShow tells a first show from a repeat.
        /// </summary>
        private int _skillId;
        /// <summary>
        /// Found only when OnSetUpgradeButton keeps the upgrade button; OnUpgrade does nothing
        /// while it is null.
        /// </summary>
        private LobbyHandler _lobbyHandler;
        private int _level;
        /// <summary>
        /// Card count for regular skills. For summoner skills it is divided by the per-put amount
        /// to get the counter's numerator.
        /// </summary>
        private int _count;
        private bool _isUse;
        private bool _isSummoner;
        private bool _isMaxLevel;
        private bool _isHideNextLevel;
        private bool _isUpgradable;
        private TooltipVideoPlayer _videoPlayer;
        private string _videoUrl;
        /// <summary>
        /// Current row for GetPosToIndex; OnSetSkillTooltipInfo resets and advances it while
        /// placing elements.
        /// </summary>
        private int _rowCount;

        /// <summary>
        /// Hides the use button when the skill is already in the deck, has level 0 or is a preview.
        /// Otherwise it only adds the listener; the button's active state is not changed here.
        /// </summary>
        private void OnSetUseButton()
        {
            if (_isUse || _level == 0 || _isHideNextLevel)
            {
                _useButton.gameObject.SetActive(false);
            }
            else
            {
                _useButton.onClick.AddListener(OnUse);
            }
        }

        private void OnSetUpgradeButton()
        {
            // At max level the card row stays visible, with empty text and a full bar. In the
            // other hidden cases that row is turned off too.
            if (_isMaxLevel || _isHideNextLevel || (_count == 0 && _level < 1 && !_isSummoner))
            {
                _upgradeButton.gameObject.SetActive(false);
                if (_upgradeRewardTextField != null)
                {
                    _upgradeRewardTextField.gameObject.transform.parent.gameObject.SetActive(false);
                }

                if (!_isMaxLevel)
                {
                    _cardCountField.gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                // The lobby handler is looked up only here, where an upgrade is possible.
                _lobbyHandler = FindObjectOfType<LobbyHandler>();
            }
        }

        //플레이어 스킬 레벨 정보 보여주기(계승영웅 스킬)
        public void OnSetSummonerLevelInfo(int level, int count)
        {
            // Integer division turns amounts into put counts. E.g. PutElixir 100, NeedElixir 1000
            // and count 350 give "3/10" and a fill of 0.3.
            int nowLevelNeedCount = 0;
            int cost = 0;
            int nextLevelNeedCount = 0;

            // An upgrade is blocked when there is no level-up entry for this level, or when the
            // skill level has reached the account level. Then the account-level-up notice is shown
            // instead of the button.
            if(!StaticInfoManager.Instance.SummonerSkillLevelUpInfos.Exist(level) || level >= LobbyModel.Instance.NumericPlayerInfo.Level)
            {
                _isUpgradable = false;
                _cardCountField.text = string.Empty;
                _upgradeButton.gameObject.SetActive(false);
                if (_requireAccountLevelUp != null)
                {
                    _requireAccountLevelUp.SetActive(true);
                }
                if (_cardCountProgressBar != null)
                {
                    _cardCountProgressBar.fillAmount = 1;
                }
            }
            else
            {
                var levelUpInfo = StaticInfoManager.Instance.SummonerSkillLevelUpInfos[level];
                cost = levelUpInfo.PutElixir;
                nextLevelNeedCount = levelUpInfo.NeedElixir / cost;
                nowLevelNeedCount = count / cost;

                if (_cardCountField != null)
                {
                    _cardCountField.text = string.Format("{0}/{1}", nowLevelNeedCount, nextLevelNeedCount);
                }

                if (_cardCountProgressBar != null)
                {
                    _cardCountProgressBar.fillAmount = (float)nowLevelNeedCount / (float)nextLevelNeedCount;
                }

                _isUpgradable = true;
                // The upgrade cost shown and the cost passed to OnUpgrade are the per-put amount,
                // not the total needed.
                _upgradeCostField.text = cost.ToString();
                _upgradeButton.gameObject.SetActive(true);
                _upgradeButton.onClick.AddListener(() =>
                {
                    OnUpgrade(true, cost);
                });
            }
        }

        /// <summary>
        /// Clones a template under the parent, placed by the given column and the current
        /// _rowCount. The template's own size, spacing and margin are used, and the clone is
        /// activated because the templates may be inactive.
        /// </summary>
        private TooltipElement OnAddElement(TooltipElement element, Transform parent, int columIndex)
        {
            var obj = Instantiate(element.gameObject, parent);
            obj.transform.localPosition = GetPosToIndex(columIndex, element.GetComponent<RectTransform>().sizeDelta, element.GetSpacing(), element.LeftMargin());
            obj.SetActive(true);

            return obj.GetComponent<TooltipElement>();
        }

        /// <summary>
        /// x = (width + spacingX) * column + spacingX + leftMargin and y = -(height + spacingY) *
        /// row. E.g. width 200, spacing 10, margin 5, column 1 gives x = 225.
        /// </summary>
        private Vector3 GetPosToIndex(int columIndex, Vector2 elementSize, Vector2 spacing, float leftMargin)
        {
            var xSpace = spacing.x;
            var ySpace = spacing.y;

            var y = _rowCount;
            var x = columIndex;

            var xPos = (elementSize.x + xSpace) * x + xSpace + leftMargin;
            var yPos = -(elementSize.y + ySpace) * y;
            return new Vector3(xPos, yPos, 0);
        }

        /// <summary>
        /// Clones the description template and moves it down by startY from the template's own
        /// local position.
        /// </summary>
        private TooltipElementContainer OnAddContainer(float startY = 0)
        {
            var obj = Instantiate(_InfoContainer.gameObject, _commonInfoContainer.transform);
            obj.transform.localPosition -= new Vector3(0, startY, 0);
            obj.SetActive(true);
            return obj.GetComponent<TooltipElementContainer>();
        }

        /// <summary>
        /// Hands the skill id to the caller's callback, then closes the popup.
        /// </summary>
        private void OnUse()
        {
            OnUseButtonClick(_skillId);
            Close();
        }

        /// <summary>
        /// Works out the shortfall against elixir for summoner skills or gold for others. E.g. gold
        /// 300 and cost 500 give a needCost of 200 with PaymentType.Gold. With no shortfall the
        /// level-up is requested directly.
        /// </summary>
        private void OnUpgrade(bool isSummonerSkill, int cost)
        {
            if (_lobbyHandler == null)
            {
                return;
            }

            var needCost = 0;
            var paymentType = PaymentType.Unknown;
            var numeric = LobbyModel.Instance.NumericPlayerInfo;

            if (isSummonerSkill)
            {
                if (numeric.Elixir < cost)
                {
                    needCost = cost - numeric.Elixir;
                    paymentType = PaymentType.Elixir;
                }
            }
            else
            {
                if (numeric.Gold < cost)
                {
                    needCost = cost - numeric.Gold;
                    paymentType = PaymentType.Gold;
                }
            }

            if (needCost <= 0)
            {
                RequestLevelUp(isSummonerSkill);
            }
            else
            {
                OnShowMessageBox(paymentType, needCost, isSummonerSkill);
            }
        }

        /// <summary>
        /// Offers to cover a shortfall with jewels, using needJewel = ceil(needCost * exchange
        /// rate). E.g. a shortfall of 200 at a rate of 0.1 costs 20 jewels.
        /// </summary>
        private void OnShowMessageBox(PaymentType type, int needCost, bool isSummonerSkill)
        {
            var needJewel = 0;
            var message = new StringBuilder();

            message.Append(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Description") + "\n");

            switch (type)
            {
                case PaymentType.Elixir:
                    message.Append(string.Format(Localizing.Instance.GetValue("NotEnough.Elixir"), needCost));
                    needJewel = Mathf.CeilToInt(needCost *
                                                StaticInfoManager.Instance.GameLogicInfo.Numerics.ElixirJewelExchange);
                    break;
                case PaymentType.Gold:
                    message.Append(string.Format(Localizing.Instance.GetValue("NotEnough.Gold"), needCost));
                    needJewel = Mathf.CeilToInt(needCost *
                                                StaticInfoManager.Instance.GameLogicInfo.Numerics.GoldJewelExchange);
                    break;
            }

            var needJewelText = needJewel.ToString();
            if (needJewel > LobbyModel.Instance.NumericPlayerInfo.Jewel)
            {
                needJewelText = "<color=#ffd200ff>" + needJewel + "</color>";
            }

            var messageBox = BuyMessageBox.OnShow();
            messageBox.AddButton(needJewel.ToString(), PaymentType.Jewel).onClick.AddListener(() =>
            {
                // Jewels are checked again at click time. If they are short, a second box offering
                // the shop opens and the buy box closes without any request.
                if (needJewel > LobbyModel.Instance.NumericPlayerInfo.Jewel)
                {
                    var needJewelMessageBox = MessageBox.Instance;
                    needJewelMessageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), () => { GotoShop(needJewelMessageBox); }, UIButton.ColorType.Blue);
                    needJewelMessageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"),
                        Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
                    messageBox.Close();
                    return;
                }

                // Passing true marks the level-up as paid with jewels.
                RequestLevelUp(isSummonerSkill, true);
                messageBox.Close();
            });
            messageBox.OnSetMessage(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughWindow.Title"),
                message.ToString());
        }

        /// <summary>
        /// Closes the message box and this tooltip, then sends the menu-move event to switch to the
        /// shop scene with the parameter 2.
        /// </summary>
        private void GotoShop(MessageBox messageBox)
        {
            messageBox.Close();
            Close();
            EventSystem.Instance.SendMessage(EventAttributeType.OnMoveMenu, new OnMoveMenuParam(BottomMenu.SceneName.Shop, 2));
        }

        /// <summary>
        /// Summoner skills raise OnRequestUpgrade and leave the popup open. Other skills call the
        /// lobby handler and then close the popup.
        /// </summary>
        private void RequestLevelUp(bool isSummonerSkill, bool isJewel = false)
        {
            if (isSummonerSkill)
            {
                OnRequestUpgrade.Invoke(_skillId, isJewel);
            }
            else
            {
                _lobbyHandler.LevelUpMonster(_skillId, isJewel);
                Close();
            }
        }
        #endregion

        #region 비공개 메소드
        #endregion

        #region 코루틴
        #endregion

        #region 유틸리티 함수
        /// <summary>
        /// Clears the static reference so Instance builds a new popup after this one is destroyed.
        /// </summary>
        public void OnDestroy()
        {
            _instance = null;
        }
        #endregion
    }
}
