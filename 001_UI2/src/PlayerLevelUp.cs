/*
 * Shows the player level-up popup with the new level and two rows, HP and action damage, read at
 * that level for the fixed actor key 1. Instance loads and caches the prefab. Start hides the row
 * template and wires the OK and blank buttons to Close, which unregisters the back handler and
 * destroys the popup. Rows are cloned from the template and stacked downward, and they are not
 * animated.
 */
using DynamicInfo;
using Effect;
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class PlayerLevelUp : PopupController
{
    [SerializeField] GameObject _elementContainer;
    [SerializeField] private LevelUpStateElement _levelUpStaeElement;
    [SerializeField] Text _levelField;
    [SerializeField] private Button _okButton;
    [SerializeField] private Button _blank;

    int elementCount;
	/// <summary>
	/// Vertical step between rows; it is negative so each row sits below the last.
	/// </summary>
	int elementHight = -130;
    static PlayerLevelUp _instance;
    public static PlayerLevelUp Instance
    {
        get
        {
            if (_instance == null)
            {
                var obj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/deck:PlayerLevelUp"));
                _instance = obj.GetComponent<PlayerLevelUp>();
            }

            return _instance;
        }
    }

    void Start()
    {
        // The template stays hidden; each clone is activated in OnSetData.
        _levelUpStaeElement.gameObject.SetActive(false);
        _okButton.onClick.AddListener(Close);
        _blank.onClick.AddListener(Close);
    }

    public void Close()
    {
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        Destroy(this.gameObject);
    }

    public void OnShow(int level)
    {
		GameManager.Instance.BackButtonController.OnAddBack(Close);

        _levelField.text = level.ToString();
        int monsterId = 1;
		bool isMonoStage = MyInfo.Instance.IsMonoStage;

		int hp = 0;
		float hitDamage = 0;
		// On a mono stage both values come from the mono tables; damage is truncated to int when
		// shown.
		if (!isMonoStage)
		{
			hp = StaticInfoManager.Instance.ActorTable.Get(new Common.StaticData.IntegerKeyType(monsterId, level)).Hp;
			hitDamage = StaticInfoManager.Instance.SummonerActionParamTable.Get(new Common.StaticData.IntegerKeyType(monsterId, level)).Damage;
		}
		else
		{
			hp = MonoStaticInfoManager.Instance.ActorTable.Get(new Common.StaticData.IntegerKeyType(monsterId, level)).Hp;
			hitDamage = MonoStaticInfoManager.Instance.SummonerActionParamTable.Get(new Common.StaticData.IntegerKeyType(monsterId, level)).Damage;
		}
        OnSetData("UI.Tooltip.SommonerSkill.SommonerHP", "CardAtlas_Tooltip_HP", hp);
        OnSetData("UI.Tooltip.SommonerSkill.SommonerAction", "CardAtlas_Tooltip_SummonerDamage2", (int)hitDamage);
    }

    void OnSetData(string title, string icon, int value)
    {
        var element = GameObject.Instantiate(_levelUpStaeElement.gameObject, _elementContainer.transform, false);
        var model = element.GetComponent<LevelUpStateElement>();
        // A gain of 0 leaves the plus label empty, so the row shows just the value.
        model.OnSetData(Localizing.Instance.GetValue(title), value, 0, icon);
        // Row n sits at y = n * -130, so HP is at 0 and damage at -130.
        element.transform.localPosition = new Vector3(0, elementCount * elementHight, 0);
        element.SetActive(true);
        elementCount++;
    }
}
