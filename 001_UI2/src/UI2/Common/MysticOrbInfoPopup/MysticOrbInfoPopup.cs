/*
 * Lists league grades and orb levels with their rating thresholds in a scroll view, and scrolls it
 * to the row matching the player's current arena point. OnShow builds one row per grade and per
 * level from static tables by cloning a hidden template row. ResetScrollViewContainerSize then
 * records each row's rating range and offset, sizes and lays out the content, and animates it to
 * the matching offset. When the player has a league grade, a notice counts down, and its time-over
 * event can close the popup. Closing can trigger the app rating prompt when the popup was opened
 * for a new league.
 */
using System.Collections.Generic;
using Events;
using UI2.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Common.StaticInfo;
using static Common.StaticInfo.StaticInfoManager;
using DG.Tweening;
using Common.Types;
using Common.StaticData;

namespace UI2.Common.MysticOrbInfoPopup
{
    public class MysticOrbInfoPopup : MonoBehaviour
    {
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private Text _nameField;
        [SerializeField]
        private Text _descField;
        [SerializeField]
        private LevelInfoElement _element;
        [SerializeField]
        private GameObject _content;
        [SerializeField]
        private List<LevelInfoElement> _elements;
        [SerializeField]
        private ScrollRect _scrollRect;
        [SerializeField]
        private UI2.Lobby.Battle.View.MysticOrbInfo _mysticOrbInfo;
        [SerializeField]
        private LeagueNotice _leagueNotice;

        /// <summary>
        /// Maps a row's rating, paired with the previous row's rating, to that row's offset from
        /// the top of the content.
        /// </summary>
        private Dictionary<Vector2,float> _levelToPositionY;
        /// <summary>
        /// Nonzero once the popup has been shown, which makes later OnShow calls return at once.
        /// </summary>
        private int _arenaPoint = 0;
        private Vector3 _prevScrollPos;
        private bool _isInNewLeague;

        private static MysticOrbInfoPopup _instance;

        public static MysticOrbInfoPopup Instance
        {
            get
            {
                if (_instance == null)
                {
                    var prefab = BundleManager.Load<GameObject>("ui2/common:MysticOrbInfoPopup");
                    var obj = Instantiate(prefab);
                    _instance = obj.GetComponent<MysticOrbInfoPopup>();
                }

                return _instance;
            }
        }

        public void OnShow(bool isNew = false, bool isInNewLeague = false)
        {
            // A zero arena point is raised to 1 during layout, so this guard also holds for
            // players with no points.
            if (_arenaPoint != 0)
            {
                return;
            }

            _isInNewLeague = isInNewLeague;
            GameManager.Instance.BackButtonController.OnAddBack(Close);
            _arenaPoint = LobbyModel.Instance.ArenaPoint;
            _mysticOrbInfo.OnChangeLevel(_arenaPoint,_arenaPoint);
            _closeButton.onClick.AddListener(Close);
            _element.gameObject.SetActive(false);
            ConsumeGrade grade = StaticInfoManager.Instance.GetTierLeagueGrade(_arenaPoint);

            if (grade == ConsumeGrade.Unknown)
            {
                _nameField.text = Localizing.Instance.GetValue("UI.ArenaInfoWindow.Title"); ;

            }
            else
            {
                _nameField.text = Localizing.Instance.GetValue("UI.TierLeagueInfo.Grade." + grade.ToString());
                _leagueNotice.TimeOver += OnTimeOrverTierLeague;
                _leagueNotice.OnShow(grade, isInNewLeague);
            }

            _elements = new List<LevelInfoElement>();
            _levelToPositionY = new Dictionary<Vector2, float>();
            var tierLeague = StaticInfoManager.Instance.GetTierLeagueInfo();
            var tierLeagueData = tierLeague.Grades;

            // Both loops run from the last table entry to the first, grades before orb levels. The
            // orb-level loop stops before index 0, so the first level gets no row.
            for (int i = tierLeagueData.Count-1; i>=0 ; i--)
            {
                var tierleagueData = tierLeagueData[i];

                var go = Instantiate(_element.gameObject, _content.transform, false);
                var element = go.GetComponent<LevelInfoElement>();
                element.OnCubeInfoButtonClick += OnCubeInfoButtonClick;
                element.OnSetData(tierleagueData.Grade, tierleagueData.Elo, _scrollRect);
                go.SetActive(true);
                _elements.Add(element);

            }

            var mysticLevelDatas = StaticInfoManager.Instance.EloInfos.items;

            for (int i = mysticLevelDatas.Count-1; i >0; i--)
            {
                var mysticOrbLevelData = mysticLevelDatas[i];
                
                var go = Instantiate(_element.gameObject, _content.transform, false);
                var element = go.GetComponent<LevelInfoElement>();
                element.OnCubeInfoButtonClick += OnCubeInfoButtonClick;
                element.OnSetData(mysticOrbLevelData.Level,mysticOrbLevelData.Elo, _scrollRect);
                go.SetActive(true);
                _elements.Add(element);

            }

            ResetScrollViewContainerSize();
        }

        private void OnCubeInfoButtonClick(int level, int arenaPoint, ConsumeGrade grade)
        {
            CubeInfoPopup.Instance.OnShow(level, arenaPoint, grade);
        }

        private void ResetScrollViewContainerSize()
        {
            
            var y = 0f;

            // The first row is paired with its own rating, so its key has equal parts. For rows
            // rated 3000, 2000 and 1000, each 100 tall, the keys are (3000,3000) at 0, (2000,3000)
            // at 100 and (1000,2000) at 200, and the content becomes 300 tall. Two rows with the
            // same pair of ratings would make Add throw.
            for (int i = 0; i < _elements.Count; i++)
            {
                var element = _elements[i];

                var prevArenaPoint = 0;

                if ( i==0){
                    prevArenaPoint = element.ArenaPoint;

                } else {
                    prevArenaPoint = _elements[i-1].ArenaPoint;
                }

                _levelToPositionY.Add(new Vector2(element.ArenaPoint,prevArenaPoint),y);
                y += (Mathf.Abs(element.ListSizeY));
            }//시즈 저정하는 데이타

            var containerRT = _content.GetComponent<RectTransform>();
            containerRT.sizeDelta = new Vector2(containerRT.sizeDelta.x, y);

            var listPos = Vector3.zero;
            // Rows are placed downward from 0, each one below the previous by the absolute value
            // of its height.
            for (int i = 0; i < _elements.Count; i++)
            {
                var element = _elements[i];
                element.gameObject.transform.localPosition = listPos;
                element.gameObject.transform.localScale = Vector3.one;
                listPos = new Vector3(0,listPos.y-Mathf.Abs(element.ListSizeY),0);
            }

            

            if (_arenaPoint ==0 ){
                _arenaPoint =1;
            }; // ~~~가 안먹혀서 스크롤이 움직이지 않을 때 강제로 숫자 기입해서 스크롤 이동시키기

            _content.transform.localPosition = Vector3.zero;
            var yPos = GetYPos(_arenaPoint);
            var ScrollPosition = new Vector3(0,yPos,0);
            // After 0.3 seconds, the content slides over 0.5 seconds with cubic ease-out from 0 to
            // the offset, bringing the matching row to the top.
            var seqList = DOTween.Sequence();
            seqList.SetDelay(0.3f);
            seqList.Append(
                _content.transform.DOLocalMove(ScrollPosition, 0.5f).SetEase(Ease.OutCubic)
            );

        }

        /// <summary>
        /// Returns the offset of the first entry whose range holds the point. A range runs from the
        /// row's rating up to, but not including, the previous row's rating; for the first row it
        /// covers any point at or above its rating. With the keys above, 2500 gives 100 and 3500
        /// gives 0, and a point below every range gives 0.
        /// </summary>
        private float GetYPos(int arenaPoint)
        {
            foreach (var kv in _levelToPositionY)
            {
                if (kv.Key.x != kv.Key.y)
                {
                    if (arenaPoint >= kv.Key.x)
                    {
                        if (arenaPoint < kv.Key.y)
                        {
                            return kv.Value;
                            
                        }
                    }
                }
                else
                {
                    if (arenaPoint >= kv.Key.x)
                    {

                        return kv.Value;

                    }
                }
            }

            return 0;
        }

        public void Close()
        {
            // Only for a new league, the current orb level is reported to the rating prompt logic,
            // which starts its popup coroutine when it asks to show.
            if (_isInNewLeague)
            {
                RateAppManager.OnBestMysticOrbLevelUp(LobbyModel.Instance.MysticOrbLevel);
                if (RateAppManager.NeedShowPopup)
                {
                    CoroutineManager.StartCoroutine(RateAppManager.ShowPopup());
                }
            }

            GameManager.Instance.BackButtonController.OnRemoveBack(Close);
            Destroy(gameObject);
        }

        private void OnTimeOrverTierLeague()
        {
            // Once the arena point reaches the rating of the first grade in the league table, the
            // lobby model rechecks the league end time and the popup closes.
            if (LobbyModel.Instance.ArenaPoint >= StaticInfoManager.Instance.GetTierLeagueInfo().Grades[0].Elo)
            {
                LobbyModel.Instance.OnCheckTierLeagueEndTime();
                Close();
            }

        }
        
    }
}
