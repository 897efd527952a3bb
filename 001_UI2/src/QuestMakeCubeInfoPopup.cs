/*
 * Popup that compares the cube reward at the player's current mystic orb level with the next
 * level, showing a card count plus a colored list of guaranteed grades. GetInfo follows the static
 * tables from the level's cube reward to the mission reward's cube grade, then to the orb entry
 * for that arena and grade. Start fills both halves. When no Elo entry exists for the next level,
 * it shows a max-level marker instead, or closes itself at level 0.
 */
using Common.StaticInfo;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Display data for one level: the total card count and the rich-text grade line.
/// </summary>
public class QuestMakeCubeInfoPopupModel
{
    public int TotalNumCard;
    public string Desc;
}

public class QuestMakeCubeInfoPopup : MonoBehaviour
{
    [SerializeField] public Text   _currentMysticOrbLevelField;
    [SerializeField] public Text   _currentCardCount;
    [SerializeField] public Text   _currentCardDesc;
    [SerializeField] public Text   _nextCardCount;
    [SerializeField] public Text   _nextCardDesc;
    [SerializeField] public Text   _nextMysticOrbLevelField;
    [SerializeField] public Button _okButton;
    [SerializeField] public Button _blank;
    [SerializeField] public GameObject _maxLevel;
    
    private void Awake()
    {
        GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
    }

    private void Start()
    {
        // Registered so the device back button closes the popup; OnClose unregisters it.
        GameManager.Instance.BackButtonController.OnAddBack(OnClose);
        _okButton.onClick.AddListener(OnClose);
        _blank.onClick.AddListener(OnClose);

        var current = GetInfo(LobbyModel.Instance.MysticOrbLevel);

        _currentMysticOrbLevelField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), LobbyModel.Instance.MysticOrbLevel);
        _currentCardCount.text = "x" + current.TotalNumCard.ToString();
        _currentCardDesc.text = current.Desc;

        var nextMysticOrbLevel = LobbyModel.Instance.MysticOrbLevel + 1;
        // True when the Elo table has no entry for the next level, meaning there is no next level
        // to show.
        var isNextMysticOrbLevel = StaticInfoManager.Instance.EloInfos.items.Find(x => x.Level == nextMysticOrbLevel) == null;

        if (!isNextMysticOrbLevel)
        {
            var data = GetInfo(nextMysticOrbLevel);
            _nextMysticOrbLevelField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), nextMysticOrbLevel);
            _nextCardCount.text = "x" + data.TotalNumCard.ToString();
            _nextCardDesc.text = data.Desc;
        }
        else
        {
            if (LobbyModel.Instance.MysticOrbLevel == 0)
            {
                Debug.Log("미스틱오브 0레벨");
                OnClose();
            }
            else
            {
                _maxLevel.SetActive(true);
            }
        }
    }

    private QuestMakeCubeInfoPopupModel GetInfo(int mysticOrbLevel)
    {
        // Chain of lookups: level to cube reward, then to mission reward, whose CubeGrade selects
        // the orb entry below.
        var mysticMissionRewardData = StaticInfoManager.Instance.MakeCubeRewardInfos[mysticOrbLevel]; 
        var missionRewardData = StaticInfoManager.Instance.MissionRewardInfos[mysticMissionRewardData.MissionRewardId];
        var values = StaticInfoManager.Instance.OrbInfos.GetList();
        Common.StaticData.OrbInfo myOrbInfo = null;

        foreach (var item in values)
        {
            // Scans all orb entries; if several match, the last one wins.
            if (item.Arena == mysticOrbLevel && item.ConsumeGrade == missionRewardData.CubeGrade)
                myOrbInfo = item;
        }

        var text = myOrbInfo.LegendaryCount > 0 ? "<color=#FFCE4D>" + Localizing.Instance.GetValue("UI.Grade.Legendary") + " x" + myOrbInfo.LegendaryCount + "</color>" : string.Empty;
        text += myOrbInfo.EpicCount > 0 ? "<color=#D100FF>" + Localizing.Instance.GetValue("UI.Grade.Epic")  + " x" + myOrbInfo.EpicCount + "</color>" : string.Empty;
        text += myOrbInfo.RareCount > 0 ? "<color=#0076FF>" + Localizing.Instance.GetValue("UI.Grade.Rare")  + " x" + myOrbInfo.RareCount + "</color>" : string.Empty;
        // The guaranteed-grade label is appended only when at least one grade count is positive.
        // With Epic 1 and Rare 2, the line is the epic segment, then the rare segment, then the
        // label.
        if (text != string.Empty)
        {
            text += " " + Localizing.Instance.GetValue("UI.OrbInfo.GuaranteedGrade");
        }

        var model = new QuestMakeCubeInfoPopupModel()
        {
            TotalNumCard = myOrbInfo.TotalNumCard,
            Desc = text
        };
        
        return model;
    }

    private void OnClose()
    {
        // Unregistering before destroying keeps the back button from calling into a destroyed
        // popup.
        GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
        Destroy(gameObject);
    }
}
