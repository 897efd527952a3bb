/*
 * Lists AI match missions in a popup. A lazily created instance builds one AIMatchElement per
 * visible AI match mission, counting cleared stages and working out the unlock level for each,
 * then resizes the grid to fit. Close removes the back button hook and destroys the popup, so the
 * next Instance access loads a fresh copy.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.StaticInfo;
using Common.StaticData.Mission;
using Common.Types;
using UnityEngine.EventSystems;

namespace UI2.Lobby.Battle.View
{
    public class AIMatchPopup : PopupController
    {
        [SerializeField]
        private AIMatchElement _element;
        [SerializeField]
        private GridLayoutGroup _grid;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Button _blank;

        private static AIMatchPopup _instance;

        /// <summary>
        /// Unity's null check is also true once Close has destroyed the object, so the getter then
        /// instantiates the prefab from the ui2/common bundle again.
        /// </summary>
        public static AIMatchPopup Instance
        {
            get
            {
                if (_instance == null)
                {
                    var obj = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/common:AIMatchPopup"));
                    _instance = obj.GetComponent<AIMatchPopup>();
                }
                return _instance;
            }
        }
        
        /// <summary>
        /// Each call adds listeners and appends a new set of cards, so it suits a fresh instance.
        /// Missions that are not AI match missions, and hidden ones, are skipped. isNewbieBonus is
        /// always false here, so no card shows the newbie mark or a Double badge.
        /// </summary>
        public void OnShow()
        {
            bool isFlag = true;
            
            GameManager.Instance.BackButtonController.OnAddBack(Close);

            _closeButton.onClick.AddListener(Close);
            _blank.onClick.AddListener(Close);

            int count = 0;
            bool isNewbieBonus = false;
            foreach (var itr in StaticInfoManager.Instance.MissionInfos.GetList())
            {
                var aIMatchMissionInfo = itr as AIMatchMissionInfo;
                if (aIMatchMissionInfo == null)
                {
                    continue;
                }
                
                if (aIMatchMissionInfo.IsHide)
                    continue;
                
                var element = GameObject.Instantiate(_element.gameObject, _grid.gameObject.transform, false);
                var clearedCount = 0;
                var rewardMissionIdRange = aIMatchMissionInfo.GetRewardIdRange();
                // The reward id range is inclusive, so a range of (100, 104) gives 5 stages. A
                // stage counts as cleared when its id is in MissionClearList. A null list makes
                // the comparison null == true, which is false, so nothing is counted.
                var stageCount = rewardMissionIdRange.Item2 - rewardMissionIdRange.Item1 + 1;
                
                for (int index = rewardMissionIdRange.Item1; index <= rewardMissionIdRange.Item2; ++index)
                {
                    if (LobbyModel.Instance.MissionClearList?.ContainsKey(index) == isFlag)
                    {
                        clearedCount++;
                    }
                }
                
                var aiMatchElement = element.GetComponent<AIMatchElement>();
                var open = false;
                var openLevel = 0;

                // open is true while the best mystic orb count is below the condition's level, and
                // it is passed as isLocked. A mission without this condition stays unlocked with
                // level 0.
                MissionInfo.ActivateCondition myosuCondition = itr.ActivateConditions.Find(c => c.Type == MissionActivateConditionType.BestMysticOrbLevel);
                if( myosuCondition != null )
                {
                    openLevel = int.Parse(myosuCondition.Param);
                    open = LobbyModel.Instance.Achievement.numMystic < openLevel;
                }
                
                aiMatchElement.OnSetData(aIMatchMissionInfo.Id, open, openLevel, isNewbieBonus, clearedCount, stageCount);

                element.SetActive(true);
                count++;
            }
            RectTransform gridRectTransform = _grid.gameObject.GetComponent<RectTransform>();
            // The height grows by one cell plus spacing per card, as if each card took its own
            // row; for example, a cell of 150, spacing of 10 and 6 cards give 960.
            gridRectTransform.sizeDelta = new Vector2(gridRectTransform.sizeDelta.x, (_grid.cellSize.y + _grid.spacing.y) * count);
        }

        public void Close()
        {
            // The null-conditional call lets Close still destroy the popup when GameManager has no
            // BackButtonController.
            GameManager.Instance.BackButtonController?.OnRemoveBack(Close);
            GameObject.Destroy(gameObject);
        }
    }
}
