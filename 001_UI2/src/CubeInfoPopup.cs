/*
 * Popup that lists the cube rewards for one arena level. The Instance getter creates the popup
 * from a bundle on first use and wires its two close buttons once. OnShow sets the title, then
 * clones one CubeInfoElement per orb entry of that level into the grid, sorted by grade. It then
 * fills the daily elixir and gold limits and, if that field is present, the extra summoner HP for
 * the arena point. Closing destroys the popup and removes the back-button handler that OnShow
 * registered.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Common.Types;
using Common.StaticInfo;
using Common.StaticData;

public class CubeInfoPopup : PopupController
{
    [SerializeField]
    private Text _titleField;

    [SerializeField]
    private Button _closeButton;

    [SerializeField]
    private Button _backgroundButton;

    [SerializeField]
    private CubeInfoElement _element;

    [SerializeField]
    private LayoutGroup _grid;

    [SerializeField]
    private Text _elixirField;

    [SerializeField]
    private Text _goldField;

    [SerializeField]
    private Text _addHpField;

    /// <summary>
    /// Unity's null comparison treats a destroyed object as null, so after OnClose the next
    /// Instance access builds and initializes a new popup.
    /// </summary>
    private static CubeInfoPopup _instance;

    public static CubeInfoPopup Instance
    {
        get
        {
            if (_instance == null)
            {
                var popup = UnityEngine.Object.Instantiate(BundleManager.Load<GameObject>("ui2/common:CubeInfoPopup"));
                _instance = popup.GetComponent<CubeInfoPopup>();
                _instance.OnInit();
            }

            return _instance;
        }
    }
    
    private List<GameObject> cubObject = new List<GameObject>();

    private void OnInit()
    {
        _closeButton.onClick.AddListener(OnClose);
        _backgroundButton.onClick.AddListener(OnClose);
    }
    
    public void OnShow(int level, int arenaPoint, Common.Types.ConsumeGrade grade)
    {
        GameManager.Instance.BackButtonController.OnAddBack(OnClose);
        
        // An Unknown grade means an arena level view, so the title is formatted with the level
        // number. Any other grade uses that grade's localized league name.
        if (grade == ConsumeGrade.Unknown)
        {
            _titleField.text = string.Format(Localizing.Instance.GetValue("UI.Craft.Arenainfo.Title"), level);   
        }
        else
        {
            _titleField.text = Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + grade);
        }
        
        var infos = StaticInfoManager.Instance.OrbInfos.GetList();
        System.Collections.Generic.List<OrbInfo> levelInfos = new System.Collections.Generic.List<OrbInfo>();
        // Only orb entries whose Arena equals the requested level are kept.
        foreach (var item in infos)
        {
            if(item.Arena == level)
            {
                levelInfos.Add(item);
            }    
        }
        
        // Sorting by grade puts the rows in ascending grade order, whatever order the table holds
        // them in.
        levelInfos.Sort((x, y) => x.ConsumeGrade.CompareTo(y.ConsumeGrade));
        
        for (var j = 0; j < levelInfos.Count; j++)
        {
            var clone = UnityEngine.Object.Instantiate(_element.gameObject, _grid.transform, false);

            var script = clone.GetComponent<CubeInfoElement>();
            script.OnSetData(levelInfos[j]);
            this.cubObject.Add(clone);
        }
        
        // The daily reward limits are looked up by the same level that filtered the orb entries.
        var mysticOrbLevelDailyReward = StaticInfoManager.Instance.DailyRewardLimitInfos[level];
        _elixirField.text = mysticOrbLevelDailyReward.MatchElixir.ToString();
        _goldField.text = mysticOrbLevelDailyReward.MatchWinGold.ToString();

        if (_addHpField != null)
        {
            _addHpField.text = StaticInfoManager.Instance.GetAdditionalSummonerHp(arenaPoint).ToString();   
        }
    }
    
    private void OnClose()
    {
        // The popup is destroyed before its handler is removed. The removal still works because it
        // only touches the back-button controller.
        Debug.Log("OnClose");
        UnityEngine.Object.Destroy(gameObject);
        GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
    }
}
