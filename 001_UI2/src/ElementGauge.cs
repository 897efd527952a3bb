/*
 * Fills a level gauge for one deck element from an ElementModel. It works out the level, the
 * current and required counts and whether the top level is reached. It then writes the level text,
 * count text, bar fill and color, and the max-level marker. Summoner elements take their progress
 * from their linked skill and the summoner skill level-up table; other elements use the grade
 * level-up table. IsUpgradable reports the result of the last OnSetData call.
 */
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.UI;
using UI2.Lobby.Deck;
using UI2.Lobby.Models;

public class ElementGauge : MonoBehaviour
{
    [SerializeField]
    private Text _levelText;

    [SerializeField]
    private Text _CountText;

    [SerializeField]
    private Image _progressBar;

    [SerializeField]
    private GameObject _progressBarBackground;

    [SerializeField]
    private GameObject _maxLevel;
    
    /// <summary>
    /// True when the count reaches the required count; always false at top level or for another
    /// player's element.
    /// </summary>
    private bool _isUpgradable;

    public bool IsUpgradable => _isUpgradable;

    public void OnHide()
    {
        gameObject.SetActive(false);
    }

    public void OnSetData(ElementModel info, bool isOtherPlayer = false)
    {
        gameObject.SetActive(true);

        bool isMaxLevel = false;
        int count = 0;
        int maxCount = 0;
        int level = 0;
        
        if (info.Type == ElementType.Summoner)
        {
             var summonerModel = DeckModel.Instance.SummonerList.Find(x => x.Id == info.Id);
            
             var skillModel = DeckModel.Instance.SkillList.Find(x => x.Id == summonerModel.SummonerSkillId);

             if (!isOtherPlayer)
             {
                 level = skillModel.Level;
             }
             else
             {
                 level = info.Level;
             }

             // A level with no entry in the summoner skill level-up table counts as the top level.
             if (!StaticInfoManager.Instance.SummonerSkillLevelUpInfos.Exist(level))
            {
                isMaxLevel = true;
            }
             else
             {
                 var limitInfo = StaticInfoManager.Instance.SummonerSkillLevelUpInfos[level];

                 // Both values are integer divisions by PutElixir, so progress moves in whole
                 // steps. For example, Count 250, PutElixir 100 and NeedElixir 500 give 2 of 5,
                 // and a fill of 0.4.
                 count = skillModel.Count / limitInfo.PutElixir;
                 maxCount = limitInfo.NeedElixir / limitInfo.PutElixir;

                 _isUpgradable = count >= maxCount;
             }
        }
        else
        {
            // Other types are at top level when their level equals the highest level for their
            // grade. Otherwise the required count is MonsterCount from the entry for that grade
            // and level.
            isMaxLevel = info.Level == StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(info.Grade);

            level = info.Level;
            
            if (isMaxLevel == false)
            {
                var levelInfo = StaticInfoManager.Instance.LevelUpInfo(info.Grade, info.Level);
                
                maxCount = levelInfo.MonsterCount;
                count = info.Count;
            }
        }

        _levelText.text = "Lv." + level;

        if (isMaxLevel)
        {
            _CountText.text = string.Empty;
            _isUpgradable = false;
            _maxLevel.SetActive(true);
            _progressBar.fillAmount = 1f;
        }
        else
        {
            _CountText.text = count + " / " + maxCount;
            _isUpgradable = count >= maxCount;
            _maxLevel.SetActive(false);
            _progressBar.fillAmount = count / (float)maxCount;
        }

        if (info.Type == ElementType.Summoner)
        {
            Color32 color = new Color32(255, 51, 0, 255);
            _progressBar.color = color;
        }
        else
        {
            _progressBar.color = _isUpgradable ? new Color32(37, 197, 33, 255) : new Color32(0, 153, 255, 255);
        }

        // For another player's element, upgrading is switched off and the bar, its background and
        // the count text are hidden, leaving the level text and the max marker.
        if (isOtherPlayer)
        {
            _isUpgradable = false;

            _progressBarBackground.SetActive(false);
            _progressBar.gameObject.SetActive(false);
            _CountText.gameObject.SetActive(false);
        }
    }
}
