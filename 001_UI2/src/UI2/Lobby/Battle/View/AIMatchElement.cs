/*
 * Fills one AI match mission card: lock overlay, newbie mark, one stage mark per stage with checks
 * on the cleared ones, title and description from the mission's static data, and icons for the
 * next reward to earn. Clicking the card selects the mission, sets the match type to AIMatch and
 * loads the match game. AIMatchPopup clones the card and calls OnSetData once on each clone.
 */
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Net.WWW;
using Net.WWW.Model;
using UI2.InGame.View;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DynamicInfo;

namespace UI2.Lobby.Battle.View
{
    public class AIMatchElement : MonoBehaviour
    {
        [SerializeField]
        UIButton _button;
        [SerializeField]
        GameObject _rewardGold;
        [SerializeField]
        GameObject _rewardElixir;
        [SerializeField]
        GameObject _rewardCube;
        [SerializeField]
        GameObject _rewardJewel;
        [SerializeField]
        GameObject _rewardEmptyCube;
        [SerializeField]
        GameObject _clearMark;
        [SerializeField]
        GameObject _newbieMark;
        [SerializeField]
        Text _descField;
        [SerializeField]
        Text _titleField;
        [SerializeField]
        GameObject _stageMark;
        [SerializeField]
        GameObject _lock;
        [SerializeField]
        Text _lockTitleField;
        [SerializeField]
        Text _lockDescField;
        [SerializeField]
        private GameObject _rewardBattry;
        
        /// <summary>
        /// Set in OnSetData and read by the click handler, which stores it in MyInfo as the
        /// selected mission.
        /// </summary>
        public int MissionId { get; private set; }

        /// <summary>
        /// Each call adds another click listener and another set of stage marks, so it suits a
        /// freshly cloned card. The clear mark shows when every stage is cleared, and also when
        /// both counts are zero.
        /// </summary>
        public void OnSetData(int id, bool isLocked, int openMysticOrbLevel, bool isNewbieBonus, int clearedCount, int stageCount)
        {
            MissionId = id;
            _button.onClick.AddListener(OnEnterButtonClick);
            _newbieMark.SetActive(isNewbieBonus);
            _lock.gameObject.SetActive(isLocked);
            
            _clearMark.SetActive(clearedCount == stageCount);
            // Clones the template mark next to itself under the same parent and activates each
            // clone; the template itself is left as it was. For example, stageCount 3 with
            // clearedCount 1 gives three marks, and only the first has its Check child turned on.
            for (int index = 0; index < stageCount; ++index)
            {
                GameObject stageMarkObj = Instantiate(_stageMark.gameObject, _stageMark.gameObject.transform.parent.gameObject.transform);
                if (index < clearedCount)
                {
                    stageMarkObj.transform.Find("Check").gameObject.SetActive(true);
                }
                stageMarkObj.SetActive(true);
            }

            // The as cast yields null for missions of any other type, so the id has to belong to
            // an AI match mission.
            var missionInfo = StaticInfoManager.Instance.MissionInfos[MissionId];
            var aIMatchMissionInfo = missionInfo as AIMatchMissionInfo;
            _titleField.text = aIMatchMissionInfo.Header.GetValue();
            _lockTitleField.text = aIMatchMissionInfo.Header.GetValue();
            // The enemy modifier is passed to the localized format as a percentage; for example,
            // 0.25 becomes 25.
            _descField.text = string.Format(aIMatchMissionInfo.Title.GetValue(), aIMatchMissionInfo.EnemyStatusModifier * 100);

            if (isLocked)
            {
                // The lock text is filled only for locked cards, using the mystic orb level that
                // unlocks the mission.
                _lockDescField.text = string.Format(Localizing.Instance.GetValue("AIMatch.Lobby.Lock"), openMysticOrbLevel);
            }

            // The reward shown is StartRewardId offset by the number of cleared stages; a start of
            // 500 with two stages cleared gives 502. When that id has no reward entry, the method
            // returns and every reward icon stays as it was.
            int rewardMissionId = aIMatchMissionInfo.StartRewardId + clearedCount;

            if (!StaticInfoManager.Instance.MissionRewardInfos.Exist(rewardMissionId))
                return;
            
            var rewardInfo = StaticInfoManager.Instance.MissionRewardInfos[rewardMissionId];

            // The Double badge appears only when the caller passes the newbie flag and the
            // reward's type is NewbieDouble. The cube, empty cube and battery icons have no badge.
            isNewbieBonus = isNewbieBonus && rewardInfo.Type == MissionRewardType.NewbieDouble;
            if (rewardInfo.Elixir > 0)
            {
                _rewardElixir.SetActive(true);
                _rewardElixir.transform.Find("Double").gameObject.SetActive(isNewbieBonus);
                _rewardElixir.transform.Find("Count").GetComponent<Text>().text = rewardInfo.Elixir.ToString();
            }

            if (rewardInfo.Gold > 0)
            {
                _rewardGold.SetActive(true);
                _rewardGold.transform.Find("Double").gameObject.SetActive(isNewbieBonus);
                _rewardGold.transform.Find("Count").GetComponent<Text>().text = rewardInfo.Gold.ToString();
            }
            
            if (rewardInfo.Jewel > 0)
            {
                _rewardJewel.SetActive(true);
                _rewardJewel.transform.Find("Double").gameObject.SetActive(isNewbieBonus);
                _rewardJewel.transform.Find("Count").GetComponent<Text>().text = rewardInfo.Jewel.ToString();
            }

            if (rewardInfo.CubeCount > 0)
            {
                _rewardCube.SetActive(true);
                // The cube icon is taken from the lobby atlas by the reward's cube grade.
                _rewardCube.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + rewardInfo.CubeGrade);
                _rewardCube.transform.Find("Count").GetComponent<Text>().text = rewardInfo.CubeCount.ToString();
            }
            
            if (rewardInfo.EmptyCube > 0)
            {
                _rewardEmptyCube.SetActive(true);
                _rewardEmptyCube.transform.Find("Count").GetComponent<Text>().text = rewardInfo.EmptyCube.ToString();
            }
            // The battery icon is only switched on; no count is written for it.
            if (rewardInfo.Battery > 0 )
            {
                _rewardBattry.SetActive(true);
            }

        }

        /// <summary>
        /// MyInfo gets the mission id and the AIMatch type before the stage is picked and the match
        /// game context is loaded.
        /// </summary>
        void OnEnterButtonClick()
        {
            MyInfo.Instance.SelectedMissionId = MissionId;
            MyInfo.Instance.MatchType = ArenaMatchType.AIMatch;
            GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInAIMatch());

            GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
        }
    }
}
