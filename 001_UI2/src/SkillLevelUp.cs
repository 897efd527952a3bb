/*
 * Shows a popup after a skill levels up. For each tooltip stat whose value differs between the
 * previous level and the new one, it spawns a row with the old value and the gain. It then fills
 * the level text, colours and progress counts and hands them with the rows to LevelUpMotion. The
 * popup is loaded from a bundle on first access to Instance and registers Close with the back
 * button while shown. Close reopens the skill tooltip for skills without an owner actor, then
 * destroys the popup's game object, so a later Instance access loads a fresh copy.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;

public class SkillLevelUp : PopupController
{
    [SerializeField] private GridLayoutGroup _elementContainer;
    [SerializeField] private LevelUpStateElement _levelUpStaeElement;
    [SerializeField] private Button _okButton;
    [SerializeField] private Icon _icon;
    [SerializeField] private Text _nameField;
    [SerializeField] private Text _levelField;
    [SerializeField] private Image _levelProgressBar;
    [SerializeField] private Image _levelBg;

    /// <summary>
    /// Rows spawned by OnShow, handed to LevelUpMotion so it can animate them.
    /// </summary>
    private List<LevelUpStateElement> _elements = new List<LevelUpStateElement>();
    /// <summary>
    /// Not invoked here; Close passes it on to SkillTooltip for skills without an owner actor.
    /// </summary>
    public System.Action<int> OnUseButtonClick = null;

    private Common.StaticData.Skill.SkillInfo _skillInfo;

    private int _skillId;
    private int _level;
    private int _count;
    private int _ownerActorId;

    private static SkillLevelUp _instance;

    /// <summary>
    /// Unity's overloaded null check is true after Close destroys the object, so each reopen
    /// instantiates and initialises a new popup.
    /// </summary>
    public static SkillLevelUp Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = Instantiate(BundleManager.Load<GameObject>("ui2/deck:SkillLevelUp"));
                _instance = obj.GetComponent<SkillLevelUp>();
                // Runs once per created popup, so the OK button gets exactly one Close listener.
                _instance.OnInit();
            }

            return _instance;
        }
    }

    private void OnInit()
    {
        _okButton.onClick.AddListener(Close);
    }

    public void Close()
    {
        // _ownerActorId comes from the skill info in OnShow, so OnShow must run before Close; zero
        // selects the tooltip path.
        if (_ownerActorId == 0)
        {
            var deckInfo = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.DeckInfoModel
                .GetCurrentDeckInfo();
            var hasSkill = deckInfo.MonsterIds.Contains(_skillId);
            var skillTooltip = SkillTooltip.Instance;
            // The handler is assigned, so the tooltip singleton holds only this popup's handler.
            skillTooltip.OnUseButtonClick = OnUseButtonClick;
            skillTooltip.OnShow(_skillId);
            GetRewardMotion.Instance.LevelUpXpShow();
        }
        else
        {
            var deckInfo = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.DeckInfoModel
                .GetCurrentDeckInfo();
            var hasSkill = deckInfo.MonsterIds.Contains(_ownerActorId);
        }

        // Undoes the OnAddBack made in OnShow before the object goes away.
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        Destroy(gameObject);
    }

    /// <summary>
    /// id keys both SkillInfos and SkillTooltipInfos; level is the level just reached, and level -
    /// 1 is treated as the level before the upgrade.
    /// </summary>
    public void OnShow(int id, int level, int count)
    {
        GameManager.Instance.BackButtonController.OnAddBack(Close);

        _skillId = id;
        _level = level;
        _count = count;
        _skillInfo = StaticInfoManager.Instance.SkillInfos[id];
        _icon.OnSet(id, false);
        _ownerActorId = _skillInfo.OwnerActorId;
        _nameField.text = _skillInfo.Name.GetValue();

        var tooltipInfos = StaticInfoManager.Instance.SkillTooltipInfos[id].TooltipParams;
        var isMonstage = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsMonoStage;
        // Only stat types present in the previous level's list are walked below.
        var prev = Common.SkillTooltip.SkillTooltipManager.Instance.GetTooltipNumbers(id, level - 1, isMonstage);
        var next = Common.SkillTooltip.SkillTooltipManager.Instance.GetTooltipNumbers(id, level, isMonstage);

        for (int i = 0; i < prev.Count; i++)
        {
            var type = prev[i].Key;
            var data = tooltipInfos.Find(e => e.TooltipType == type);
            // Stat types with no tooltip entry for this skill get no row.
            if (data == null) continue;

            var prevNumber = prev[i].Value;
            var nextNumber = next.Find(x => x.Key == type).Value;
            // For example, 120 before and 150 after gives a diff of 30, shown as 120 with a gain
            // of 30; equal values produce no row.
            var diff = nextNumber - prevNumber;
            if (diff == 0) continue;

            var spriteName = data.SpriteName;
            // Without a configured title, the title comes from a localization key built from the
            // stat type's name.
            var title = data.Title == null
                ? Localizing.Instance.GetValue("UI.Tooltip.Skill." + type.ToString() + ".Title")
                : data.Title.GetValue();

            // The row template is cloned under the grid without keeping world position, so the
            // grid layout places it.
            var obj = Instantiate(_levelUpStaeElement.gameObject, _elementContainer.transform, false);
            var element = obj.GetComponent<LevelUpStateElement>();
            element.OnSetData(title, prevNumber, diff, spriteName, data.NumberForamt);
            _elements.Add(element);
        }

        OnSetLevelInfo(count);
    }

    private void OnSetLevelInfo(int count)
    {
        // Shows the level before the upgrade; the counts below are also based on that previous
        // level.
        _levelField.text = (_level - 1).ToString();

        var needCount = 0; //현재 레벨을 완료하기위해 필요한 수
        var currentCount = 0; //현재 레벨 진행도
        var nextLevelUpCount = 0; //다음 레벨을 완료하기 위해 필요한 수

        if (_skillInfo.OwnerActorId == 0)
        {
            // The monster-count table is looked up by grade and previous level.
            var levelUpInfo = StaticInfoManager.Instance.LevelUpInfo(_skillInfo.SkillGrade, _level - 1);

            // At the grade's maximum level there is no next entry, so nextLevelUpCount stays 0.
            if (_level != StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(_skillInfo.SkillGrade))
            {
                var nextLevelUpInfo = StaticInfoManager.Instance.LevelUpInfo(_skillInfo.SkillGrade, _level);
                nextLevelUpCount = nextLevelUpInfo.MonsterCount;
            }

            needCount = levelUpInfo.MonsterCount;
            // For example, count 3 with needCount 10 gives currentCount 13.
            currentCount = count + needCount;

            var gradeModel = GradeInfo.Instance.GetInfo(_skillInfo.SkillGrade);
            _levelBg.color = gradeModel.Color;
            _levelProgressBar.color = new Color32(37, 197, 33, 255);
        }
        else
        {
            // Skills with an owner actor use the elixir table, indexed by level.
            var levelUpInfo =
                StaticInfoManager.Instance.SummonerSkillLevelUpInfos[_level - 1];

            if (StaticInfoManager.Instance.SummonerSkillLevelUpInfos.Exist(_level))
            {
                var nextLevelUpInfo =
                    StaticInfoManager.Instance.SummonerSkillLevelUpInfos[_level];

                // Integer division: NeedElixir 500 with PutElixir 100 gives 5 steps.
                nextLevelUpCount = nextLevelUpInfo.NeedElixir / nextLevelUpInfo.PutElixir;
            }

            var need = levelUpInfo.PutElixir;
            needCount = levelUpInfo.NeedElixir / need;
            // count is turned into steps the same way; with PutElixir 100 and count 250 that adds
            // 2, so needCount 5 becomes currentCount 7. PutElixir must be non-zero.
            currentCount = needCount + (count / need);

            var color = new Color32(255, 51, 0, 255);
            _levelProgressBar.color = color;
            _levelBg.color = color;
        }


        // Requires a LevelUpMotion on the same object.
        GetComponent<LevelUpMotion>().OnShowBasicInfoMotion(currentCount, needCount, nextLevelUpCount, _elements);
    }
}
