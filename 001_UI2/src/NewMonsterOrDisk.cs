/*
 * Shows the result popup for a newly obtained monster or skill. OnShow hides both icons and all
 * description containers. It then tries the id as a monster and, if that gives null, as a skill,
 * filling the title, name, icon and one or two containers. Instance loads and caches the prefab,
 * and the close and background buttons both call Close. Close plays the hide sound and destroys
 * the popup, so a later Instance call makes a new one.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticData.Tooltip;
using Common.StaticInfo;
using Effect;
using UnityEngine;
using UnityEngine.UI;
using Utility;

public class NewMonsterOrDisk : PopupController
{
    [SerializeField] private UI2.Common.Icon _monsterIcon;
    [SerializeField] private UI2.Common.Icon _skillIcon;
    [SerializeField] private Text _titleField;
    [SerializeField] private Text _nameField;
    [SerializeField] private List<LevelUpElementContainer> _elementContainers;
    [SerializeField] private Button _closeButton;
    [SerializeField] private Button _backgroundButton;

    static NewMonsterOrDisk _instance;
    public static NewMonsterOrDisk Instance
    {
        get
        {
            if (_instance == null)
            {
                var obj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/deck:NewMonsterOrDisk"));
                _instance = obj.GetComponent<NewMonsterOrDisk>();
                _instance.OnInit();
            }

            return _instance;
        }
    }

    void OnInit()
    {
        _closeButton.onClick.AddListener(Close);
        _backgroundButton.onClick.AddListener(Close);
    }

    public void Close()
    {
        // The hide sound plays before the popup is destroyed; no back-button handler is removed
        // here.
        var soundInfo = StaticInfoManager.Instance.SoundInfo;
        EffectManager.Instance.PlayUISound(soundInfo.CommonPopupHideSfxPath);

        Destroy(this.gameObject);
    }

    public void OnShow(int id)
    {
        OnSetOrder();

        // Icons are shown and hidden through their parent objects.
        _monsterIcon.gameObject.transform.parent.gameObject.SetActive(false);
        _skillIcon.gameObject.transform.parent.gameObject.SetActive(false);

        // containerクリア
        for (int index = 0; index < _elementContainers.Count; index++)
        {
            // Every container starts hidden, and only those filled below are shown again.
            _elementContainers[index].gameObject.SetActive(false);
        }

        var monster = StaticInfoManager.Instance.ActorInfos[id];
        // A monster match returns early, so the skill lookup runs only when the actor lookup gives
        // null; if both give null, everything stays hidden.
        if (monster != null)
        {
            _titleField.text = Localizing.Instance.GetValue("UI.Craft.Result.NewMonster");
            var gradeInfo = UI2.Common.GradeInfo.Instance.GetInfo(monster.MonsterGrade);
            var tooltipInfo = StaticInfoManager.Instance.MonsterTooltipInfos[id];
            _monsterIcon.gameObject.transform.parent.gameObject.SetActive(true);
            _nameField.text = monster.CharacterName.GetValue();
            _monsterIcon.OnSet(id);

            // Container
            int index = 0;
            // A sling description takes container 0 and pushes the combo description to container
            // 1, so such monsters need two containers in the list.
            if (tooltipInfo.SlingActionDescription != null)
            {
                OnSetElementContainer(_elementContainers[index], Localizing.Instance.GetValue("UI.Tooltip.SlingAction.Title"), tooltipInfo.SlingActionDescription.Name.GetValue(), tooltipInfo.SlingActionDescription.Description.GetValue());
                index++;
            }

            // The combo container is always shown, with an empty name and text when the monster
            // has no combo description.
            OnSetElementContainer(_elementContainers[index], Localizing.Instance.GetValue("UI.Tooltip.ComboAction.Title"), tooltipInfo.ComboActionDescription != null ? tooltipInfo.ComboActionDescription.Name.GetValue() : string.Empty, tooltipInfo.ComboActionDescription != null ? tooltipInfo.ComboActionDescription.Description.GetValue() : string.Empty);
            return;
        }

        var skill = StaticInfoManager.Instance.SkillInfos[id];
        if (skill != null)
        {
            // A skill uses only container 0, with no name, and literal backslash-n sequences in
            // its description become line breaks.
            _titleField.text = Localizing.Instance.GetValue("UI.Craft.Result.NewSkill");
            var gradeInfo = UI2.Common.GradeInfo.Instance.GetInfo(skill.SkillGrade);
            _skillIcon.gameObject.transform.parent.gameObject.SetActive(true);
            _nameField.text = skill.Name.GetValue();
            _skillIcon.OnSet(id);

            // Container
            OnSetElementContainer(_elementContainers[0], Localizing.Instance.GetValue("UI.Tooltip.Skill.Desc.Title"), string.Empty, skill.DescText.GetValue().Replace("\\n", System.Environment.NewLine));
        }
    }

    /// <summary>
    /// Shows a container and fills its title, name and description fields.
    /// </summary>
    void OnSetElementContainer(LevelUpElementContainer container, string title, string name, string desc)
    {
        container.gameObject.SetActive(true);
        container.TitleField.text = title;
        container.NameField.text = name;
        container.DescField.text = desc;
    }
}
