/*
 * Reward popup for mission rewards. OnShow must run first. It wires the back button, the ok button
 * and the blank area to Close, stores the reward id and whether the reward is being received, and
 * fills the title and reward rows from the static mission reward data. Close then reports the id
 * through GetReward when that applies and destroys the popup.
 */
using Common.StaticData.Mission;
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward of a mission reward id: its message and the amounts it gives. Shown for a reward
/// received, closing it hands the id to GetReward; shown as a preview, it only closes. Created
/// from the bundle on first access; Close destroys it.
/// </summary>
public class TierRewardPopup : MonoBehaviour
{
    [SerializeField] private Text _titleField;

    [SerializeField] private GameObject _cube;
    [SerializeField] private GameObject _elixir;
    [SerializeField] private GameObject _gold;
    [SerializeField] private GameObject _gem;

    [SerializeField] private Button _okButton;
    [SerializeField] private Button _blank;

    public System.Action<int> GetReward;

    private int _missionRewardId;
    private bool _isGet;

    /// <summary>
    /// Unity's null check also holds for a destroyed object, so after Close the next Instance
    /// access loads a new popup.
    /// </summary>
    private static TierRewardPopup _instance;
    public static TierRewardPopup Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = Instantiate(BundleManager.Load<GameObject>("ui2/common:TierRewardPopup"));
                _instance = go.GetComponent<TierRewardPopup>();
            }

            return _instance;
        }
    }

    public void OnShow(int missionRewardId, bool isGet)
    {
        // Each listener is removed before it is added, so repeated OnShow calls leave a single
        // Close subscription on each control.
        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        GameManager.Instance.BackButtonController.OnAddBack(Close);
        _okButton.onClick.RemoveListener(Close);
        _okButton.onClick.AddListener(Close);
        _blank.onClick.RemoveListener(Close);
        _blank.onClick.AddListener(Close);

        _missionRewardId = missionRewardId;
        _isGet = isGet;

        // The id is looked up directly, so it must be a key of MissionRewardInfos.
        MissionRewardInfo rewardInfo = StaticInfoManager.Instance.MissionRewardInfos[missionRewardId];
        _titleField.text = rewardInfo.Message.GetValue();

        SetCount(_elixir, rewardInfo.Elixir);
        SetCount(_gold, rewardInfo.Gold);
        SetCount(_gem, rewardInfo.Jewel);
        SetCount(_cube, rewardInfo.CubeCount);
        // The cube icon is swapped only when the cube row is shown, and the sprite is picked by
        // the reward's cube grade.
        if (rewardInfo.CubeCount > 0)
        {
            _cube.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + rewardInfo.CubeGrade);
        }
    }

    public void Close()
    {
        // A preview (isGet false) or an unset GetReward closes without reporting anything.
        if (_isGet && GetReward != null)
        {
            GetReward(_missionRewardId);
        }

        GameManager.Instance.BackButtonController.OnRemoveBack(Close);
        Destroy(gameObject);
    }

    private static void SetCount(GameObject row, int count)
    {
        // A count of zero or less hides the row and leaves its text untouched; for example, Gold 0
        // hides the gold row.
        row.SetActive(count > 0);
        if (count > 0)
        {
            row.transform.Find("Count").GetComponent<Text>().text = count.ToString();
        }
    }
}
