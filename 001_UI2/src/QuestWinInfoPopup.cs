/*
 * Popup that lists the elixir and gold rewards for winning an Elo match and for completing the Elo
 * match mission, at the current mystic orb level and the next one. Start checks the Elo table to
 * decide whether a next level exists. It fills the next-level panels only when one does and always
 * fills the current-level panels. SetInfo looks up each reward panel's children by name and hides
 * each amount and icon whose value is zero.
 */
using Common.StaticData.Mission;
using Common.StaticInfo;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;

public class QuestWinInfoPopup : MonoBehaviour
{
    [SerializeField]
    public GameObject _currentWinReward;

    [SerializeField]
    public GameObject _currentCompletReward;

    [SerializeField]
    public GameObject _nextWinReward;

    [SerializeField]
    public GameObject _nextCompletReward;

    [SerializeField]
    public Text _nextMysticOrbLevelField;

    [SerializeField]
    public Text _currentMysticOrbLevelField;
    
    [SerializeField]
    public Button _okButton;
    
    [SerializeField]
    public Button _blank;
    
    [SerializeField]
    public GameObject _maxLevel;

    private void Awake()
    {
        GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
    }

    private void Start()
    {
        // Lets the device back button close the popup; OnClose removes the handler again.
        GameManager.Instance.BackButtonController.OnAddBack(OnClose);
        _okButton.onClick.AddListener(OnClose);
        _blank.onClick.AddListener(OnClose);

        var nextMysticOrbLevel = LobbyModel.Instance.MysticOrbLevel + 1;
        // True when the Elo table has no entry for the next level.
        var isNextMysticOrbLevel = StaticInfoManager.Instance.EloInfos.items.Find(x => x.Level == nextMysticOrbLevel) == null;
        if (isNextMysticOrbLevel)
        {
            if (LobbyModel.Instance.MysticOrbLevel == 0)
            {
                Debug.Log("미스틱오브 0레벨");
                // Destroy takes effect at the end of the frame, so the rest of Start still runs in
                // this level-0 case.
                OnClose();
            }
            else
            {
                _maxLevel.SetActive(true);
            }
        }

        // The next-level panels are filled only when a next level exists and the max-level marker
        // is off.
        if (!isNextMysticOrbLevel && !_maxLevel.gameObject.activeSelf)
        {
            var elo = StaticInfoManager.Instance.EloInfos.items.Find(x => x.Level == nextMysticOrbLevel).Elo;

            _nextMysticOrbLevelField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), nextMysticOrbLevel);
            SetInfo(nextMysticOrbLevel, _nextWinReward, _nextCompletReward);
        }

        SetInfo(LobbyModel.Instance.MysticOrbLevel, _currentWinReward, _currentCompletReward);
        _currentMysticOrbLevelField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), LobbyModel.Instance.MysticOrbLevel);
    }

    private void SetInfo(int mysticOrbLevel, GameObject winReward, GameObject completReward)
    {
        var periodicMissionInfos = StaticInfoManager.Instance.PeriodicMissionInfos.GetList();
        
        // Runs the fill once for each WinELOMatch entry. The values depend only on the level, so
        // repeated entries write the same text.
        foreach (var periodicMissionInfo in periodicMissionInfos)
        {
            if (periodicMissionInfo.Type == Common.Types.PeriodMissionType.WinELOMatch)
            {
                var winEloMatchReward      = StaticInfoManager.Instance.GetWinEloMatchRewards(mysticOrbLevel);
                var completeEloMatchReward = StaticInfoManager.Instance.GetCompleteEloMatchRewards(mysticOrbLevel);
                // Each reward panel needs children named ElixirText, GoldText, ElixirIcon and
                // GoldIcon. Here winSilverText holds the complete panel's elixir text, and
                // compElixirText holds the win panel's gold text.
                var winElixirText          = winReward.transform.Find("ElixirText").GetComponent<Text>();
                var winSilverText          = completReward.transform.Find("ElixirText").GetComponent<Text>();
                var compElixirText         = winReward.transform.Find("GoldText").GetComponent<Text>();
                var compSilverText         = completReward.transform.Find("GoldText").GetComponent<Text>();

                // The win panel takes the win-match reward, and the complete panel takes the
                // complete-match reward.
                winElixirText.text = winEloMatchReward.Elixir.ToString();
                compElixirText.text = winEloMatchReward.Gold.ToString();
                
                winSilverText.text = completeEloMatchReward.Elixir.ToString();
                compSilverText.text = completeEloMatchReward.Gold.ToString();

                // Icons and texts are hidden per currency when the amount is zero, so a reward of
                // gold only shows just the gold pair.
                winReward.transform.Find("ElixirIcon").GetComponent<Image>().gameObject.SetActive(winEloMatchReward.Elixir != 0);
                completReward.transform.Find("ElixirIcon").GetComponent<Image>().gameObject.SetActive(completeEloMatchReward.Elixir != 0);

                winElixirText.gameObject.SetActive(winEloMatchReward.Elixir != 0);
                winSilverText.gameObject.SetActive(completeEloMatchReward.Elixir != 0);

                compElixirText.gameObject.SetActive(winEloMatchReward.Gold != 0);
                compSilverText.gameObject.SetActive(completeEloMatchReward.Gold != 0);

                winReward.transform.Find("GoldIcon").GetComponent<Image>().gameObject.SetActive(winEloMatchReward.Gold != 0);
                completReward.transform.Find("GoldIcon").GetComponent<Image>().gameObject.SetActive(completeEloMatchReward.Gold != 0);
            }
        }
    }

    private void OnClose()
    {
        // The back handler is removed first so the back button no longer targets this popup once
        // it is destroyed.
        GameManager.Instance.BackButtonController.OnRemoveBack(OnClose);
        Destroy(gameObject);
    }
}
