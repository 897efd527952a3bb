/*
 * Builds one section of the mystic orb info list. The level overload lays out a four-column grid
 * of cards, skills first and monsters below, for each visible skill and each visible actor with Id
 * above 100 that unlocks at this level. Level 1 also takes entries with no minimum arena. The
 * resulting height goes into ListSizeY for the scrolling list. The grade overload instead shows
 * one league grade badge with a fixed height. Both overloads set the cube info button to raise
 * OnCubeInfoButtonClick with the level, the arena point and the grade, which is Unknown for arena
 * levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UI2.Lobby.Deck.View;
using StaticInfoManager = Common.StaticInfo.StaticInfoManager;
using SkillInfo = Common.StaticData.Skill.SkillInfo;
using ActorInfo = Common.StaticData.Actor.ActorInfo;
using LobbyModel = UI2.Lobby.LobbyModel;
using Common.StaticData;
using Common.StaticData.Mission;
using Common.StaticData.Actor;
using Common.Types;
using System;

namespace UI2.Common.MysticOrbInfoPopup
{
    public class LevelInfoElement : MonoBehaviour
    {
        [SerializeField]
        private Text _levelField;

        [SerializeField]
        private Text _arenaPointField;

        [SerializeField]
        private GameObject _unLock;

        [SerializeField]
        private Element _skillElement;

        [SerializeField]
        private Element _monsterElement;

        [SerializeField]
        private LeagueGradeElement _leagueGradeElement;

        [SerializeField]
        private Button _cubeInfoButton;

        /// <summary>
        /// Index of the next card in the current grid. It is reset to 0 for the skill grid and
        /// again for the monster grid.
        /// </summary>
        private int _count;
        
        private const int COLUMN = 4;

        private int _level;

        private int _arenaPoint;

        private ScrollRect _scroll;

        private float _listSizeY;

        public float ListSizeY
        {
            get { return _listSizeY; }
        }

        public System.Action<int, int, ConsumeGrade> OnCubeInfoButtonClick;

        public int Level
        {
            get { return _level; }
        }

        public int ArenaPoint
        {
            get { return _arenaPoint; }
        }

        /// <summary>
        /// These layout values are in local units: the x of the first column, then the gaps between
        /// columns and between rows, then the padding added below the last row in ListSizeY.
        /// </summary>
        private float _startX = 110f;

        private float _spacingX = 55f;

        private float _spacingY = 40f;

        private float _listButtomSpacing = 25f;

        private Vector2 _skillElementSize = new Vector2(120, 130);

        private Vector2 _monsterElementSize = new Vector2(120, 130);

        private int _disableClickId = -1;

        /// <summary>
        /// Call this once per element: it clones cards and adds a button listener without removing
        /// earlier ones.
        /// </summary>
        public void OnSetData(int level, int arenaPoint, ScrollRect scroll)
        {
            _scroll = scroll;
            _level = level;
            _arenaPoint = arenaPoint;
            _count = 0;
            _arenaPointField.text = arenaPoint + "+";

            _levelField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), _level);

            var pos = new Vector3();

            // Rows start 150 units below the element's origin, and each later row sits lower.
            float startY = -150;

            var skillInfos = StaticInfoManager.Instance.SkillInfos.GetList();
            foreach (var element in skillInfos)
            {
                GameObject clone = null;
                // Level 1 also takes entries with no minimum arena, so starting content appears
                // there. Any other level shows only entries whose minimum equals that level.
                if (_level == 1) {
                    if (element.MinimumArena == 0 && element.IsHide == false)
                    {
                        clone = Instantiate(_skillElement.gameObject, this.transform, false);
                    }
                }
                
                if (element.MinimumArena == _level && element.IsHide == false)
                {
                    clone = Instantiate(_skillElement.gameObject, this.transform, false);
                }
                
                if (clone != null)
                {
                    var skillElement = clone.GetComponent<Element>();
                    skillElement.OnSetDataOfMysticOrbInfoPopup(element.Id);
                    // Only usable entries get a handler that opens a tooltip on release.
                    if (element.IsUsable)
                    {
                        skillElement.OnButtonUp += OnShowSkillTooltip;
                    }
                    pos = GetPosToIndex(_skillElementSize, _count, startY);
                    clone.transform.localPosition = pos;
                    clone.SetActive(true);
                    _count++;
                }
            }

            // This moves the monster grid below the last skill row. With 5 skills, the last card
            // sits at y -320, so startY = -150 + (-320) - 40 = -510. If no skill card was placed,
            // pos is still zero and startY stays at -150.
            if (pos.y != 0)
            {
                startY += pos.y - _spacingY;
            }

            _count = 0;
            var monsterInfos = StaticInfoManager.Instance.ActorInfos.GetList();
            float y = 0;
            foreach (var element in monsterInfos)
            {
                GameObject clone = null;
                if (_level == 1)
                {
                    if (element.MinimumArena == 0 && element.IsHide == false && element.Id > 100)
                    {
                        clone = Instantiate(_monsterElement.gameObject, this.transform, false);
                    }
                }
                
                if (element.MinimumArena == _level && element.IsHide == false && element.Id > 100)
                {
                    clone = Instantiate(_monsterElement.gameObject, this.transform, false);
                }
                
                if (clone != null)
                {
                    var actorElement = clone.GetComponent<Element>();
                    actorElement.OnSetDataOfMysticOrbInfoPopup(element.Id);
                    if (element.IsUsable)
                    {
                        actorElement.OnButtonUp += OnShowMonsterTooltip;
                    }
                    pos = GetPosToIndex(_monsterElementSize, _count, startY);
                    clone.transform.localPosition = pos;
                    clone.SetActive(true);
                    _count++;
                    y = clone.transform.localPosition.y - _monsterElementSize.y;
                }
                
            }

            // The height is the lowest card placed, plus padding, plus one card height. The lowest
            // card is the monster grid's last card, or the skill grid's if no monster matched. A
            // last card at -510 gives 510 + 25 + 130 = 665, and no cards at all gives 155.
            _listSizeY = Mathf.Abs(pos.y) + _listButtomSpacing + _monsterElementSize.y;

            // The lambda reads _level and _arenaPoint when the button is clicked, so it reports
            // the values from the latest OnSetData call.
            _cubeInfoButton.onClick.AddListener(()=>
            {
                if(OnCubeInfoButtonClick != null)
                {
                    OnCubeInfoButtonClick(_level, _arenaPoint, ConsumeGrade.Unknown);
                }
            });
        }

        public void OnSetData(ConsumeGrade grade, int arenaPoint, ScrollRect scroll)
        {
            _scroll = scroll;
            // Grade sections take their level from the last entry in EloInfos.items.
            _level = StaticInfoManager.Instance.EloInfos.items[StaticInfoManager.Instance.EloInfos.items.Count - 1].Level;
            _arenaPoint = arenaPoint;
            _count = 0;
            _arenaPointField.text = arenaPoint + "+";

            _unLock.SetActive(false);
            
            _levelField.text = Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + grade);

            var clone = Instantiate(_leagueGradeElement.gameObject, this.transform, false);
            var element = clone.GetComponent<LeagueGradeElement>();
            element.OnSetData(grade);
            // The single badge uses this fixed height instead of a computed grid size.
            _listSizeY = 450;

            _cubeInfoButton.onClick.AddListener(()=>
            {
                if(OnCubeInfoButtonClick != null)
                {
                    OnCubeInfoButtonClick(_level, _arenaPoint, grade);
                }
            });
        }

        /// <summary>
        /// Adds a tier reward banner at height y and returns true only when two conditions hold.
        /// The section's arena point must be above both the best and the current arena point, and
        /// its entry mission reward must not be cleared yet. Otherwise it returns false and adds
        /// nothing.
        /// </summary>
        private bool OnSetTierRewardInfo(float y, ConsumeGrade grade)
        {   
            if (_arenaPoint <= LobbyModel.Instance.BestArenaPoint 
            || _arenaPoint <= LobbyModel.Instance.ArenaPoint) return false;
            
            var missionRewardId = 0;
            var enterInfo = StaticInfoManager.Instance.GetNewTierEnterRewardInfo();
            
            // Unknown picks the arena level's entry mission. Other grades are matched against the
            // tier league entries by comparing their names as strings.
            if (grade == ConsumeGrade.Unknown)
                missionRewardId = enterInfo.MysticOrbLevelEnterMissions.Find(x => x.Level == _level).MissionRewardId;
            else
                missionRewardId = enterInfo.TierLeageEnterMissions.Find(x => x.Grade.ToString() == grade.ToString()).MissionRewardId;

            foreach (var missionClear in LobbyModel.Instance.MissionClearList)
            {
                if (missionClear.Key == missionRewardId && missionClear.Value) return false;
            }
            
            var rewardInfo = Instantiate(BundleManager.Load<GameObject>("ui2/common:TierRewardInfo"), this.transform);
            rewardInfo.transform.localScale = Vector3.one;
            var pos = rewardInfo.transform.localPosition;
            pos.y = y;
            rewardInfo.transform.localPosition = pos;
            var playButton = rewardInfo.transform.Find("CubeInfoButton").GetComponent<UIButton>();
            // The banner's button opens TierRewardPopup for the mission reward id that the lambda
            // captured.
            playButton.onClick.AddListener(
                () =>
                {
                    var popup = TierRewardPopup.Instance;
                    popup.OnShow(missionRewardId, false);
                });

            return true;
        }

        /// <summary>
        /// Maps a card index to a cell in a four-column grid, where indexX holds the row and indexY
        /// the column. For index 6 with 120×130 cards and startY -150, that is row 1, column 2. So
        /// x = 110 + 175 × 2 = 460 and y = -170 × 1 - 150 = -320.
        /// </summary>
        private Vector3 GetPosToIndex(Vector2 elementSize, int index, float startY)
        {
            int indexX = Mathf.CeilToInt(index / 4);
            int indexY = Mathf.CeilToInt(index % 4);

            float x = _startX + (elementSize.x + _spacingX) * indexY;
            float y = -(elementSize.y + _spacingY) * indexX + startY;

            return new Vector3(x, y, 0);
        }

        /// <summary>
        /// Both tooltips are opened at level 1, whatever the section's level.
        /// </summary>
        private void OnShowSkillTooltip(int id)
        {
            SkillTooltip.Instance.OnShowLevelInfo(id, 1);
        }

        private void OnShowMonsterTooltip(int id)
        {
            MonsterTooltip.Instance.OnShowLevelInfo(id, 1);
        }
    }
}
