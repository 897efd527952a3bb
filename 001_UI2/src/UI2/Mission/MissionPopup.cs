/*
 * Lists the visible trial missions as buttons and starts a single-arena game for the one tapped.
 * OnShow hooks up the back and close buttons, then clones the template button once per mission.
 * OnEnterMission records the choice, loads the game context and closes the popup, which destroys
 * it.
 */
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Mission
{
    public class MissionPopup : PopupController
    {
        [SerializeField]
        private Button _element;
        [SerializeField]
        private GridLayoutGroup _grid;
        [SerializeField]
        private Button _closeButton;

        private static MissionPopup _instance;

        public static MissionPopup Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Unity's null check treats the destroyed popup as null, so after Close the
                    // next access loads a new one.
                    var obj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/mission:MissionPopup"));
                    _instance = obj.GetComponent<MissionPopup>();
                }
                return _instance;
            }
        }

        public void OnShow()
        {
            GameManager.Instance.BackButtonController.OnAddBack(Close);
            _closeButton.onClick.AddListener(Close);

            foreach (var itr in StaticInfoManager.Instance.MissionInfos.GetList())
            {
                var info = itr as ArenaMissionInfo;
                // Only ArenaMissionInfo entries that are not hidden and are of Trial type get a
                // button.
                if (info == null || info.IsHide || info.MissionType != ArenaMissionType.Trial)
                {
                    continue;
                }

                var element = GameObject.Instantiate(_element.gameObject, _grid.transform, false);
                element.GetComponentInChildren<Text>().text = info.Title.GetValue();
                // info is declared inside the loop, so each button captures its own mission id.
                element.GetComponent<Button>().onClick.AddListener(() => OnEnterMission(info.Id));
                element.SetActive(true);
            }
        }

        private void OnEnterMission(int missionId)
        {
            // The selection and match type are set before the stage and game context are loaded.
            MyInfo.Instance.SelectedMissionId = missionId;
            MyInfo.Instance.MatchType = ArenaMatchType.SingleArena;
            GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInAIMatch());
            GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
            Close();
        }

        public void Close()
        {
            // The null-conditional skips the back-button removal when there is no
            // BackButtonController.
            GameManager.Instance.BackButtonController?.OnRemoveBack(Close);
            GameObject.Destroy(gameObject);
        }
    }
}
