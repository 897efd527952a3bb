/*
 * Shows a league season reward popup, built from a bundle prefab on first use. OnShow fills the
 * title, the tier mark, the reward rows and the score the player is reset to. It also hooks Close
 * to the OK button, the background and the back button. Close passes the reward id to GetReward,
 * unhooks the back button and destroys the popup, so the next Instance access builds a fresh one.
 */
using Common.StaticData;
using Common.Types;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class LeagueRewardPopup : MonoBehaviour {
    [SerializeField] private Text _titleField;
    [SerializeField] private GameObject _markContainer;

    [SerializeField] private GameObject _cube;
    [SerializeField] private GameObject _elixir;
    [SerializeField] private GameObject _gold;
    [SerializeField] private GameObject _gem;

    [SerializeField] private Text _resetScoreField;

    [SerializeField] private Button _okButton;
    [SerializeField] private Button _blank;



    /// <summary>
    /// Must be set before Close runs, since invoking a null delegate throws.
    /// </summary>
    public System.Action<int> GetReward;
    private int _missionRewardId;

    private static LeagueRewardPopup _instance;
    public static LeagueRewardPopup Instance {
        get {
            if(_instance == null) {
                var go = Instantiate(BundleManager.Load<GameObject>("ui2/common:LeagueRewardPopup"));
                _instance = go.GetComponent<LeagueRewardPopup>();
            }

            return _instance;
        }
    }

    public void Close() {
        GetReward(_missionRewardId);
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        Destroy(this.gameObject);
    }

    public void OnShow(Common.StaticData.Mission.MissionRewardInfo rewardInfo) {
        // Removing before adding keeps a single registration when OnShow is called more than once
        // on the same popup.
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        GameManager.Instance.BackButtonController.OnAddBack(Close);
        _okButton.onClick.RemoveListener(Close);
        _okButton.onClick.AddListener(Close);
        _blank.onClick.RemoveListener(Close);
        _blank.onClick.AddListener(Close);

        // One grade string from rewardInfo.Message names the localized title key, the mark prefab
        // League_ plus the grade, and the ConsumeGrade member parsed below, so all three must
        // exist.
        _titleField.text = string.Format(Localizing.Instance.GetValue("UI.TierLeagueInfo.SeasonReward.Result"), Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + rewardInfo.Message.GetValue()));
        _missionRewardId = rewardInfo.Id;

        var mark = Instantiate(BundleManager.Load<GameObject>("ui2/common:League_" + rewardInfo.Message.GetValue()), _markContainer.transform);
        mark.transform.localScale = Vector3.one;
        mark.transform.localPosition = Vector3.zero;

        if (rewardInfo != null)
        {
            // A row is only switched on and filled when its amount is above zero.
            if (rewardInfo.Elixir > 0)
            {
                _elixir.SetActive(true);
                _elixir.transform.Find("Count").GetComponent<Text>().text = rewardInfo.Elixir.ToString();
            }

            if (rewardInfo.Gold > 0)
            {
                _gold.SetActive(true);
                _gold.transform.Find("Count").GetComponent<Text>().text = rewardInfo.Gold.ToString();
            }

            if (rewardInfo.Jewel > 0)
            {
                _gem.SetActive(true);
                _gem.transform.Find("Count").GetComponent<Text>().text = rewardInfo.Jewel.ToString();
            }

            if (rewardInfo.CubeCount > 0)
            {
                _cube.SetActive(true);
                _cube.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + rewardInfo.CubeGrade.ToString());
                _cube.transform.Find("Count").GetComponent<Text>().text = rewardInfo.CubeCount.ToString();
            }
        }

        // Enum.Parse throws if no member matches the string. Rewards is read at the index of the
        // grade in Grades, so both lists must line up by position.
        var grade = (ConsumeGrade)System.Enum.Parse(typeof(ConsumeGrade), rewardInfo.Message.GetValue());
        var elos = Common.StaticInfo.StaticInfoManager.Instance.GetTierLeagueInfo();
        var index = elos.Grades.FindIndex(x => x.Grade == grade);

        var migrate_elo = elos.Rewards[index].MigrateElo;

        _resetScoreField.text = migrate_elo.ToString();
    }
}
