/*
 * Popup that shows the reward for a league grade. Instance creates it from a bundle on first use.
 * OnShow wires the close and blank-area buttons and the back handler, places the grade badge and
 * sets the title. It then looks up the grade's tier league reward and its mission reward, and
 * reveals one slot for each reward type with a positive amount. Close removes the back handler and
 * destroys the popup, so the next Instance access builds a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common.Types;
using Common.StaticInfo;
using Common.StaticData.Ranking;
using Common.StaticData.Mission;

public class LeagueInfoPopup : PopupController
{
    [SerializeField]
    private GameObject _markContainer;

    [SerializeField]
    private Text _titleField;

    [SerializeField]
    private Button _closeButton;

    [SerializeField]
    private Button _blank;

    [SerializeField]
    private GameObject _cube;

    [SerializeField]
    private GameObject _elixir;

    [SerializeField]
    private GameObject _gold;

    [SerializeField]
    private GameObject _gem;

    private static LeagueInfoPopup _instance;

    public static LeagueInfoPopup Instance
    {
        get
        {
            if (_instance == null)
            {
                var popup = UnityEngine.Object.Instantiate(BundleManager.Load<GameObject>("ui2/common:LeagueInfoPopup"));
                _instance = popup.GetComponent<LeagueInfoPopup>();
            }

            return _instance;
        }
    }

    public void OnShow(ConsumeGrade grade)
    {
        // The listeners are added on each OnShow call rather than when the popup is created.
        _closeButton.onClick.AddListener(Close);
        _blank.onClick.AddListener(Close);
        GameManager.Instance.BackButtonController.OnAddBack(Close);

        // The badge is the same grade-named prefab that LeagueGradeElement uses, placed at unit
        // scale at the container's origin.
        var icon = Instantiate(BundleManager.Load<GameObject>("ui2/common:League_" + grade), _markContainer.transform);
        icon.transform.localScale = Vector3.one;
        icon.transform.localPosition = Vector3.zero;
        _titleField.text = Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + grade) + " " + Localizing.Instance.GetValue("UI.TierLeagueInfo.Reward");
        var tierLeagueInfo = StaticInfoManager.Instance.GetTierLeagueInfo();
        // The grade's reward entry supplies the RewardId, which is the key into the mission reward
        // table.
        var tierLeagueReward = tierLeagueInfo.Rewards.Find(x => x.Grade == grade);
        var missionReward = StaticInfoManager.Instance.MissionRewardInfos[tierLeagueReward.RewardId];
        if (missionReward != null)
        {
            // A slot is activated and gets its amount in the child named Count only when that
            // amount is positive. Slots for zero amounts keep whatever state the prefab gave them.
            if (missionReward.Elixir > 0)
            {
                _elixir.SetActive(true);
                _elixir.transform.Find("Count").GetComponent<Text>().text = missionReward.Elixir.ToString();   
            }
            
            if (missionReward.Gold > 0)
            {
                _gold.SetActive(true);
                _gold.transform.Find("Count").GetComponent<Text>().text = missionReward.Gold.ToString();   
            }
            
            if (missionReward.Jewel > 0)
            {
                _gem.SetActive(true);
                _gem.transform.Find("Count").GetComponent<Text>().text = missionReward.Jewel.ToString();   
            }
            
            if (missionReward.CubeCount > 0)
            {
                _cube.SetActive(true);
                // The cube slot also sets its Icon child to the atlas sprite for the reward's cube
                // grade.
                _cube.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + missionReward.CubeGrade);
                _cube.transform.Find("Count").GetComponent<Text>().text = missionReward.CubeCount.ToString();
            }
        }
    }

    public void Close()
    {
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        Destroy(gameObject);
    }
}
