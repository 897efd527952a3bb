/*
 * Runs the versus intro before a match. OnShow either skips straight to the finish event or fills
 * both team panels, shows the object, waits two seconds, destroys it and raises the event.
 * OnFInishVsAni is therefore raised in both paths, so listeners can continue either way.
 */
using UI2.Common;
using UnityEngine.Events;

namespace UI2.InGame.View
{
    using System.Collections;
    using DynamicInfo;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Data for one side of the versus screen. OnShow fills only the nickname, summoner id, arena
    /// point and country.
    /// </summary>
    public class VSInfo
    { 
        public string NickName;
        public string GuildName;
        public int    Score;
        public string ScoreIconPath;    //유저(ELO_Point), 길드(Guild_Score)
        public string GuildMarkPath;
        public int    SummonerId;       //캐릭터, 길드보스
        public int    ArenaPoint;       
        public string Country;          
    }

    public class VS : MonoBehaviour
    {
        [SerializeField] private VsTeamInfo _redTeam;
        [SerializeField] private VsTeamInfo _blueTeam;

        public OnFInishVsAniEvent OnFInishVsAni = new OnFInishVsAniEvent();

        /// <summary>
        /// Parameterless UnityEvent type, so listeners can be added from code or the inspector.
        /// </summary>
        public class OnFInishVsAniEvent : UnityEvent { }

        public void OnSetInfo(bool isMyTeam, VSInfo info)
        {
            // The player's side goes to the blue panel and the opponent to the red panel. In guild
            // battles both panels hide their point display.
            if (!isMyTeam)
            {
                _redTeam.OnSetData(info);
                if(MyInfo.Instance.MatchType == global::Common.Types.ArenaMatchType.GuildBattle)
                    _redTeam.OnHideEloPoint();
            }
            else
            {
                _blueTeam.OnSetData(info);
                if (MyInfo.Instance.MatchType == global::Common.Types.ArenaMatchType.GuildBattle)
                    _blueTeam.OnHideEloPoint();
            }
        }

        /// <summary>
        /// 셋팅된 캐릭터 보여주기.
        /// </summary>
        public void OnShow(string blueNickName, int blueSummonerId, string blueCountry,
                    string redNickName, int redSummonerId, string redCountry, int blueArenaPoint, int redArenaPoint,
                    bool isBlueTeamFirst, bool skip)
        {
            // A skip raises the finish event at once, without showing the screen or starting the
            // timer.
            if (skip)
            {
                OnFInishVsAni?.Invoke();
                return;
            }

            VSInfo blue = new VSInfo
            {
                NickName = blueNickName, SummonerId = blueSummonerId,
                ArenaPoint = blueArenaPoint, Country = blueCountry
            };
            OnSetInfo(true, blue);

            VSInfo red = new VSInfo
            {
                NickName = redNickName, SummonerId = redSummonerId,
                ArenaPoint = redArenaPoint, Country = redCountry
            };
            OnSetInfo(false, red);

            this.gameObject.SetActive( true);
            CoroutineManager.StartCoroutine(OnShowOut());
        }

        IEnumerator OnShowOut()
        {
            yield return new WaitForSeconds(2);

            // Unity defers Destroy to the end of the frame, so the event below still runs on this
            // component.
            Destroy(gameObject);
            OnFInishVsAni.Invoke();
        }
    }
}
