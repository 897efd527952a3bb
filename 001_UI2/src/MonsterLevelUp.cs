/*
 * Builds the level-up popup for one monster. It compares actor and tooltip numbers at the previous
 * and new level and makes a row for each changed base stat and each changed sling or combo value.
 * It then places the two action panels below the stat grid and hands the rows to the LevelUpMotion
 * on the same object. Rows go into one list in the order base stats, sling, combo, which is the
 * order they animate. Instance loads and caches the prefab; Close opens the monster tooltip and
 * destroys the popup, so the next Instance call builds a new one.
 */
using System;
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Actor;
using Common.StaticData.Tooltip;
using DynamicInfo;
using Effect;
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.UI;
using UI2.Common;
using Utility;

public class MonsterLevelUp : PopupController
{
    [SerializeField] private GridLayoutGroup _elementContainer;
    [SerializeField] private LevelUpStateElement _levelUpStaeElement;
    [SerializeField] private LevelUpElementContainer _slingAction;
    [SerializeField] private LevelUpElementContainer _comboAction;
    [SerializeField] private Button _okButton;
    [SerializeField] private Icon _icon;
    [SerializeField] private Text _nameField;
    [SerializeField] private Text _levelField;
    [SerializeField] private Image _levelProgressBar;
    [SerializeField] private Image _levelBg;

	/// <summary>
	/// Height of one line of rows in the stat grid and action panels, in local units.
	/// </summary>
	int _elementHight = 108;
	/// <summary>
	/// Grid's starting local y, read in OnShow; _spaceY adds a fixed gap below the grid.
	/// </summary>
	float _startY;
	float _spaceY = -10;

	int _monsterId = 0;
    int _level = 0;
    int _count = 0;

    ActorInfo _actorInfo = null;
    List<LevelUpStateElement> _elements = new List<LevelUpStateElement>();
    public Action<int> OnUseButtonClick;
	static MonsterLevelUp _instance;
    public static MonsterLevelUp Instance
    {
        get
        {
            // Unity's null check is also true once the popup is destroyed, so a closed popup is
            // rebuilt from the bundle.
            if (_instance == null)
            {
                var obj = Instantiate(BundleManager.Load<GameObject>("ui2/deck:MonsterLevelUp"));
                _instance = obj.GetComponent<MonsterLevelUp>();
                _instance.OnInit();
            }

            return _instance;
        }
    }

    void OnInit() 
	{
		_okButton.onClick.AddListener(Close);
	}

	public void Close() 
	{
        var isequip = MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().MonsterIds.Contains(_monsterId);
        var tooltip = MonsterTooltip.Instance;

        // Passes the use callback on and opens the tooltip for the same monster, then unregisters
        // the back handler and destroys this popup.
        tooltip.OnUseButtonClick = this.OnUseButtonClick;
        tooltip.OnShow(_monsterId);
		GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        GetRewardMotion.Instance.LevelUpXpShow();
        Destroy(gameObject);
	}
    
    // 表示
    public void OnShow(int id, int level, int count) 
    {
		// Registers Close with the back button; Close removes it again.
		GameManager.Instance.BackButtonController.OnAddBack(Close);

        _monsterId = id;
        // level is the new level: tables are read at level - 1 for before and at level for after.
        _level = level;
        _count = count;
        _startY = _elementContainer.gameObject.transform.localPosition.y;
        // Both action panels start hidden; a row's Container shows its panel when that row plays.
        _slingAction.gameObject.SetActive(false);
        _comboAction.gameObject.SetActive(false);
        _icon.OnSet(id);
        
        _actorInfo = StaticInfoManager.Instance.ActorInfos[id];
        GradeModel grade = GradeInfo.Instance.GetInfo(_actorInfo.MonsterGrade);
        _levelBg.color = grade.Color;
		_levelProgressBar.color = new Color32(37, 197, 33, 255);
		bool isMonoStage = MyInfo.Instance.IsMonoStage;
		ActorTable actorTableBeforeLevelUp = null;
		// On a mono stage both levels come from MonoStaticInfoManager, otherwise from
		// StaticInfoManager.
		if (!isMonoStage)
		{
			actorTableBeforeLevelUp = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(id, level - 1));
		}
		else
		{
			actorTableBeforeLevelUp = MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(id, level - 1));
		}
        ActorTable actorTableAfterLevelUp = null;
		if (!isMonoStage)
		{
			actorTableAfterLevelUp = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(id, level));
		}
		else
		{
			actorTableAfterLevelUp = MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(id, level));
		}
        _nameField.text = _actorInfo.CharacterName.GetValue();

        // Elementセット
        var monsterTooltipInfo = StaticInfoManager.Instance.MonsterTooltipInfos[id];
        // A stat gets a row only if its value changed; the row shows the old value and the gain.
        var hpModel = actorTableAfterLevelUp.Hp - actorTableBeforeLevelUp.Hp;
        if (hpModel != 0)
        {
            var element = GameObject.Instantiate(_levelUpStaeElement.gameObject, _elementContainer.transform, false);
            var elementModel = element.GetComponent<LevelUpStateElement>();
            elementModel.OnSetData(Localizing.Instance.UI_Tooltip_Monster_HP_Title.GetValue(), actorTableBeforeLevelUp.Hp, hpModel, "CardAtlas_Tooltip_HP");
            _elements.Add(elementModel);
        }

        var hitDamage = actorTableAfterLevelUp.HitDamage - actorTableBeforeLevelUp.HitDamage;
        if (hitDamage != 0)
        {
            var element = GameObject.Instantiate(_levelUpStaeElement.gameObject, _elementContainer.transform, false);
            var elementModel = element.GetComponent<LevelUpStateElement>();
            elementModel.OnSetData(Localizing.Instance.GetValue("UI.Tooltip.Monster.HitDamage.Title"), actorTableBeforeLevelUp.HitDamage, hitDamage, "CardAtlas_Tooltip_MonsterDamage");
            _elements.Add(elementModel);
        }

        var summonerHitDamage = actorTableAfterLevelUp.SummonerHitDamage - actorTableBeforeLevelUp.SummonerHitDamage;
        if (summonerHitDamage != 0)
        {
            var element = GameObject.Instantiate(_levelUpStaeElement.gameObject, _elementContainer.transform, false);
            var elementModel = element.GetComponent<LevelUpStateElement>();
            elementModel.OnSetData(Localizing.Instance.UI_Tooltip_Monster_SummonerHitDamage_Title.GetValue(), actorTableBeforeLevelUp.SummonerHitDamage, summonerHitDamage, "CardAtlas_Tooltip_SummonerDamage");
            _elements.Add(elementModel);
        }

		// y just below the stat grid, with two rows per line: e.g. 3 stats and _startY 0 give
		// ceil(1.5) = 2 lines, so -216 + 0 - 10 = -226.
		float spaceY =  -(Mathf.CeilToInt(_elements.Count / 2f) * _elementHight) + _startY + _spaceY;

        // 攻撃アクションセット
        var slingActionNum = monsterTooltipInfo.SlingActionParams.Count;
        int slingActionCount = 0;
        var isShowSling = false;
        for (int i = 0; i < slingActionNum; i++)
        {
            var numberType = monsterTooltipInfo.SlingActionParams[i].TooltipType;
            var numberBeforeLevelUp = MonsterTooltipGetter.GetNumberOnSlingAction(numberType, id, level - 1);
            var numberAfterLevelUp = MonsterTooltipGetter.GetNumberOnSlingAction(numberType, id, level);
            // The gain is truncated to int, so a change smaller than 1 gives 0 and no row; the
            // base value is truncated too.
            var level_upValue = (int)(numberAfterLevelUp - numberBeforeLevelUp);
            if (level_upValue != 0)
            {
                isShowSling = true;
                var spriteName = monsterTooltipInfo.SlingActionParams[i].SpriteName;
                var title = monsterTooltipInfo.SlingActionParams[i].Title.GetValue();
                var element = GameObject.Instantiate(_levelUpStaeElement.gameObject, _slingAction.Container.transform, false);
                var elementModel = element.GetComponent<LevelUpStateElement>();
                elementModel.OnSetData(title, (int)numberBeforeLevelUp, level_upValue, spriteName);
                // Links the row to the sling panel so the panel appears when its first row plays.
                elementModel.Container = _slingAction.gameObject;
                _elements.Add(elementModel);
                slingActionCount++;
            }
        }
        if (slingActionCount != 0)
        {
            _slingAction.NameField.text = monsterTooltipInfo.SlingActionDescription != null ? monsterTooltipInfo.SlingActionDescription.Name.GetValue() : string.Empty;
			// Panel height is the number of lines of two rows, times the row height, plus 60; e.g.
			// 3 rows give 2 lines and 2 * 108 + 60 = 276.
			int height = slingActionCount == 1 ? 1 : Mathf.CeilToInt(slingActionCount/2f);
            _slingAction.BackgroundRt.sizeDelta = new Vector2(_slingAction.BackgroundRt.sizeDelta.x, height * _elementHight + 60);
            _slingAction.transform.localPosition = new Vector3(_slingAction.transform.localPosition.x, spaceY, 0);
        }
        if (isShowSling) 
        {
            // Puts the combo panel below the sling panel with a 30-unit gap.
            spaceY -= _slingAction.BackgroundRt.sizeDelta.y + 30;
        }
        
        // 必殺技アクションセット
        var comboActionNum = monsterTooltipInfo.ComboActionParams.Count;
        // Reused as the counter for combo rows.
        slingActionCount = 0;
        for (int i = 0; i < comboActionNum; i++)
        {
            var numberType = monsterTooltipInfo.ComboActionParams[i].TooltipType;
            var beforeValue = MonsterTooltipGetter.GetNumberOnComboAction(numberType, id, level - 1);
            var numberAfterLevelUp = MonsterTooltipGetter.GetNumberOnComboAction(numberType, id, level);
            var levelUpValue = (int)(numberAfterLevelUp - beforeValue);
            if (levelUpValue != 0)
            {
                var spriteName = monsterTooltipInfo.ComboActionParams[i].SpriteName;
                var title = monsterTooltipInfo.ComboActionParams[i].Title.GetValue();
                var element = GameObject.Instantiate(_levelUpStaeElement.gameObject, _comboAction.Container.transform, false);
                var elementModel = element.GetComponent<LevelUpStateElement>();
                elementModel.OnSetData(title, (int)beforeValue, levelUpValue, spriteName);
                elementModel.Container = _comboAction.gameObject;
                _elements.Add(elementModel);
                slingActionCount++;
            }
        }

        if (slingActionCount != 0)
        {
            _comboAction.NameField.text = monsterTooltipInfo.ComboActionDescription != null ? monsterTooltipInfo.ComboActionDescription.Name.GetValue() : string.Empty;
            // The combo panel is sized and placed only when it has a background rect.
            if (_comboAction.BackgroundRt != null)
            {
				int height = slingActionCount == 1 ? 1 : Mathf.CeilToInt(slingActionCount/2f);
                _comboAction.BackgroundRt.sizeDelta = new Vector2(_comboAction.BackgroundRt.sizeDelta.x, height * _elementHight + 60);
                _comboAction.transform.localPosition = new Vector3(_comboAction.transform.localPosition.x, spaceY, 0);
            }
        }

        OnSetLevelInfo(count);
    }
    
    // レベル情報をセット
    void OnSetLevelInfo(int count)
    {
        // Requirement for the level just reached, looked up at level - 1.
        var beforeLevelUpInfo = StaticInfoManager.Instance.LevelUpInfo(_actorInfo.MonsterGrade, _level - 1);
        int needCardCount = 0;
        // At max level the next requirement stays 0, which LevelUpMotion treats as max and answers
        // by showing the max icon.
        if (_level != StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(_actorInfo.MonsterGrade))
        {
            var afterLevelUpInfo = StaticInfoManager.Instance.LevelUpInfo(_actorInfo.MonsterGrade, _level);
            needCardCount = afterLevelUpInfo.MonsterCount;
        }
        // The label shows the old level; the motion adds one when the bar completes.
        _levelField.text = (_level - 1).ToString();
        int needLevelUpCount = beforeLevelUpInfo.MonsterCount;
        // count is what remains after the level-up, so adding the requirement back gives the
        // starting total, e.g. 5 + 20 = 25, which drains to 5/20 and then shows 5/next.
        int currentCount = count + needLevelUpCount;
        // Needs a LevelUpMotion on this same object, which receives _elements for animation.
        GetComponent<LevelUpMotion>().OnShowBasicInfoMotion(currentCount, needLevelUpCount, needCardCount, _elements);
    }
}
