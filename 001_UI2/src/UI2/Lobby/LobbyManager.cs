/*
 * Routes lobby-wide server results into LobbyModel and popups. On OnInitPlayerInfo it starts the
 * lobby music and copies the login info into LobbyModel. It decides whether to show the orb or
 * tier progress popup by comparing values captured before and after that copy, then computes the
 * tier league end time and initializes the sub-managers and the view. Other handlers apply result
 * models from level-ups, crafting, purchases, ads, gifts and missions. Cubes from league and lobby
 * missions are parked in LobbyModel.OpenCubeInfo by OnOpenCube and shown later by
 * OnShowRewardCubePopup when the league reward popup reports a claim.
 */
using Bgm;
using Common;
using Common.StaticData.Cube;
using Common.StaticData.Mission;
using Common.StaticData.Ranking;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using Net.WWW;
using Net.WWW.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Types;
using UI2.Common;
using UI2.Lobby.Common;
using UI2.Lobby.Craft;
using UI2.Lobby.Deck;
using UI2.Lobby.Shop;
using UnityEngine;
using UnityEngine.EventSystems;
using Utility;

namespace UI2.Lobby
{
    public class LobbyManager : MonoBehaviour
    {
        private LobbyView _view;
        private LobbyHandler _lobbyHandler;

        /// <summary>
        /// These are set in the Unity inspector; OnInitPlayerInfo calls Init on each of them, so a
        /// missing reference throws when login info arrives.
        /// </summary>
        public DeckManager _deckManager;
        public CraftManager _craftManager;
        public Battle.BattleManager _battleManager;
        public MatchManager _matchManager;
        public ShopManager _shopManager;

        private void Awake()
        {
            _view = GetComponent<LobbyView>();
            _lobbyHandler = FindObjectOfType<LobbyHandler>();
            // Registration lets the [Event]-tagged handlers receive messages; OnDestroy removes
            // it.
            SingletonMonoBehaviour<Events.EventSystem>.Instance.Register(this);
        }

        private void Start()
        {
            UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = 30; // 드래그 반응 속도를 늦추기 위해서 30으로 설정
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<Events.EventSystem>.Instance.Unregister(this);
        }

        [Event(EventAttributeType.OnInitPlayerInfo)]
        public void OnInitPlayerInfo(OnInitPlayerInfoParam param)
        {
            // Lobby music starts only once the second tutorial arena is cleared; the rest of the
            // handler runs either way.
            if (MyInfo.Instance.LastClearedTutorialArena >= 2)
            {
                BgmManager.Instance.StopAll();
                // "레츠고 몬스터!" 재생 체크
                if (!UserConfig.LetsGoCapsulemonPlayed)
                {
                    // The flag is stored before playing, so the sequence runs once for this config
                    // and later logins go straight to the lobby track.
                    UserConfig.LetsGoCapsulemonPlayed = true;
                    // Plays the current deck's summoner clip and then the lobby track; the first
                    // entry is null when the summoner has no LetsGoCapsuleMon entry.
                    BgmManager.Instance.PlaySequence
                    (
                        StaticInfoManager.Instance.SummonerDirectingInfos[Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.DeckInfoModel.GetDeckInfo(Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.DeckInfoModel.CurrentUsingDeck).SummonerId].Situation.LetsGoCapsuleMon?.GetValue().Audio,
                        StaticInfoManager.Instance.SoundInfo.Bgm.LobbyBgmPath
                    );
                }
                else
                {
                    BgmManager.Instance.Play(StaticInfoManager.Instance.SoundInfo.Bgm.LobbyBgmPath);
                }
            }

            UI2.Lobby.Deck.DeckModel.Instance.OnSetData(param);

            // Both values are read before the model is overwritten so the popup check can compare
            // old against new; assigning ArenaPoint below also recomputes MysticOrbLevel through
            // its setter.
            int beforeBattleLevel = LobbyModel.Instance.MysticOrbLevel;
            int beforeArenaPoint = LobbyModel.Instance.ArenaPoint;

            LobbyModel.Instance.PlayerInfo = param.LoginInfo.PlayerInfo;
            LobbyModel.Instance.DynamicInfo = param.LoginInfo.DynamicInfo;
            LobbyModel.Instance.ArenaPoint = param.LoginInfo.ArenaPoint;
            LobbyModel.Instance.MissionClearList = param.LoginInfo.CompletedMissions;
            LobbyModel.Instance.OpenCubeInfo.Clear();

            // At or above the first tier grade's Elo, the check compares the tier grades of the
            // old and new arena points; below it, it compares mystic orb levels. Both branches
            // also need a nonzero level before this update (MysticOrbLevel starts at 0) and a
            // known BestArenaPoint (not -1) that has now risen. Example: below the threshold, best
            // 1200 to 1350 with orb level 3 to 4 shows the popup.
            bool isShow = false;

            // 랭킹 10 구간일 때 개편 팝업 or 신비의 오브 증가 팝업
            if (LobbyModel.Instance.ArenaPoint >= StaticInfoManager.Instance.GetTierLeagueInfo().Grades[0].Elo)
            {
                isShow = beforeBattleLevel != 0 && (int)StaticInfoManager.Instance.GetTierLeagueGrade(beforeArenaPoint) < (int)StaticInfoManager.Instance.GetTierLeagueGrade(LobbyModel.Instance.ArenaPoint) &&
                        (LobbyModel.Instance.BestArenaPoint < param.LoginInfo.BestArenaPoint &&
                        LobbyModel.Instance.BestArenaPoint != -1);
            }
            else
            {
                isShow = beforeBattleLevel != 0 && beforeBattleLevel < LobbyModel.Instance.MysticOrbLevel &&
                        (LobbyModel.Instance.BestArenaPoint < param.LoginInfo.BestArenaPoint &&
                        LobbyModel.Instance.BestArenaPoint != -1);
            }

            if (isShow)
            {
                // The second argument repeats the best-point rise, which is always true here
                // because isShow already includes it.
                UI2.Common.MysticOrbInfoPopup.MysticOrbInfoPopup.Instance.OnShow(true, LobbyModel.Instance.BestArenaPoint < param.LoginInfo.BestArenaPoint && LobbyModel.Instance.BestArenaPoint != -1);
            }
            // Stored only after the comparison above, which needs the old best value.
            LobbyModel.Instance.BestArenaPoint = param.LoginInfo.BestArenaPoint;
            // 랭킹 10 구간 파악

            LobbyModel.Instance.NumericPlayerInfo = param.LoginInfo.PlayerInfo.NumericPlayerInfo;
            // A nickname containing a dot is treated as a localization key and replaced with its
            // localized text.
            LobbyModel.Instance.Nickname = param.LoginInfo.PlayerInfo.Nickname.Contains(".") ? Localizing.Instance.GetValue(param.LoginInfo.PlayerInfo.Nickname) : param.LoginInfo.PlayerInfo.Nickname;
            LobbyModel.Instance.Battery = param.LoginInfo.Battery;
            if (LobbyModel.Instance.EmptyCube != null)
            {
                // The reward motion plays only when an earlier empty-cube model exists and the new
                // count is larger, so the first login never triggers it.
                if(LobbyModel.Instance.EmptyCube.count < param.LoginInfo.EmptyCube.count)
                    GetRewardMotion.Instance.OnShowEmpty();
            }
            LobbyModel.Instance.EmptyCube = param.LoginInfo.EmptyCube;
            LobbyModel.Instance.Achievement = param.LoginInfo.Achievement;
            LobbyModel.Instance.PeriodicMissions = param.LoginInfo.PeriodicMissions;
            LobbyModel.Instance.dailyRewardInfoModel = param.LoginInfo.DailyRewardInfo;

            // 티어 리그 갱신 종료일을 설정해준다.
            TierLeagueInfo tierLeageInfo = StaticInfoManager.Instance.GetTierLeagueInfo();
            TierLeagueInfoData tierData = StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;
            // Counts the whole league periods elapsed since StartTime; the end time is the start
            // of the next period. Example: with PeriodMins 10080 and 15000 minutes elapsed, index
            // is 1 and the end time is 20160 minutes after StartTime. A PeriodMins of 0 throws
            // DivideByZeroException.
            int index = (int)Math.Abs((DateTime.UtcNow - tierData.StartTime).TotalMinutes) / tierData.PeriodMins;
            LobbyModel.Instance.TierLeagueEndTime = tierLeageInfo.LeagueInfo.StartTime.AddMinutes(((index + 1) * tierLeageInfo.LeagueInfo.PeriodMins));

            // The sub-managers are initialized after the model is filled so they see the new
            // values; the view comes last.
            _deckManager.Init();
            _craftManager.Init();
            _battleManager.Init();
            _matchManager.Init();
            _shopManager.Init();
            _view.Init();
        }

        [Event(EventAttributeType.OnMonsterLevelUp)]
        public void OnMonsterLevelUp(OnMonsterLevelUpParam param)
        {
            if (param.Result.ErrorCode == LobbyErrors.Success)
            {
                // The level comparison has to happen before the assignment below replaces the
                // stored model; a different level flags a level-up for later display.
                if (LobbyModel.Instance.NumericPlayerInfo.Level != param.Result.NumericPlayerInfo.Level)
                {
                    LobbyModel.Instance.IsPlayerLevelUp = true;
                }

                // Assigning NumericPlayerInfo raises OnChangeNumericPlayerInfo, which
                // OnChangeNumericPlayerInfo below turns into a top-bar refresh.
                LobbyModel.Instance.NumericPlayerInfo = param.Result.NumericPlayerInfo;
            }
            else
            {
                MessageBox messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), null, UIButton.ColorType.Blue);
                // The error code's name is shown as the message, with an empty title.
                messageBox.Open(string.Empty, param.Result.ErrorCode.ToString());
            }
        }

        [Event(EventAttributeType.OnMakeCube)]
        public void OnMakeCube(OnMakeCubeParam param)
        {
            if (param.ErrorCode == LobbyErrors.Success)
            {
                LobbyModel.Instance.NumericPlayerInfo = param.NumericPlayerInfo;
                if(param.DailyRewardInfo != null)
                {
                    // Daily reward info is replaced only when the result carries one, so a missing
                    // value keeps the old model.
                    LobbyModel.Instance.dailyRewardInfoModel = param.DailyRewardInfo;
                }
            }
        }

        [Event(EventAttributeType.OnShopBuy)]
        public void OnShopBuy(OnShopBuyParam param)
        {
            // The numeric info is taken as it comes; DynamicInfo is replaced only when the result
            // carries one.
            LobbyModel.Instance.NumericPlayerInfo = param.Result.NumericPlayerInfo;
            if (param.Result.DynamicInfo != null)
            {
                LobbyModel.Instance.DynamicInfo = param.Result.DynamicInfo;
            }
        }

        [Event(EventAttributeType.OnChangeNickName)]
        public void OnChangeNickName(OnChangeNickNameParam param)
        {
            if (param.Result.ErrorCode == LobbyErrors.Success)
            {
                LobbyModel.Instance.Nickname = param.Result.Nick;
            }
            else if (param.Result.ErrorCode == LobbyErrors.InvalidNickname)
            {
                MessageBox messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null, UIButton.ColorType.Blue);
                messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.NickNameSetting.Error.WrongNickName"));
            }
            else
            {
                MessageBox messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null, UIButton.ColorType.Blue);
                messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.NickNameSetting.Error.WrongNickName"));
                UnityEngine.Debug.Log(string.Format("ErrorText : {0}", param.Result.ErrorText));
            }
        }

        [Event(EventAttributeType.OnRewardCompletedMission)]
        public void OnRewardCompletedMission(OnRewardCompletedMissionParam param)
        {
            if(param.Result.NumericPlayerInfo != null)
            {
                LobbyModel.Instance.NumericPlayerInfo = param.Result.NumericPlayerInfo;
            }

            if (param.Result.Cubes != null)
            {
                // Adds the number of returned cubes to the remaining count before asking the
                // handler to open them.
                MyInfo.Instance.RemainCubes += param.Result.Cubes.Count;
                _lobbyHandler.OpenCube();
            }
            
            List<MissionRewardInfo> showTierLeague = new List<MissionRewardInfo>();
            List<int> showEloAchievement = new List<int>();
            // Sorts reward ids by type: each league award gets its own LeagueRewardPopup, lobby
            // ids are gathered for one EloAchievementMissionInfoPopup, and other types are
            // ignored.
            for (int i = 0; i < param.Result.Ids.Count; i++)
            {
                MissionRewardInfo mission = StaticInfoManager.Instance.MissionRewardInfos[param.Result.Ids[i]];
                switch (mission.Type)
                {
                    case MissionRewardType.AwardForLeague:
                        showTierLeague.Add(mission);
                        break;
                    case MissionRewardType.Lobby:
                        showEloAchievement.Add(param.Result.Ids[i]);
                        break;
                    default:
                        break;
                }
            }

            for (int i = 0; i < showTierLeague.Count; i++)
            {
                LeagueRewardPopup leagueRewardPopup = LeagueRewardPopup.Instance;
                leagueRewardPopup.OnShow(showTierLeague[i]);
                if(param.Result.Cubes != null && param.Result.Cubes.Count > 0)
                {
                    // Removing before adding keeps at most one OnShowRewardCubePopup subscription
                    // on the shared popup instance, even when there are several league rewards.
                    leagueRewardPopup.GetReward -= OnShowRewardCubePopup;
                    leagueRewardPopup.GetReward += OnShowRewardCubePopup;
                }
            }


            if (showEloAchievement.Count > 0)
            {
                EloAchievementMissionInfoPopup.Instance.OnShow(showEloAchievement);
            }

        }

        private void OnShowRewardCubePopup(int missionRewardId)
        {
            // OnOpenCube fills OpenCubeInfo with league and lobby mission cubes; Find returns the
            // first entry with this id, or null.
            OnOpenCubeParam innerParam = LobbyModel.Instance.OpenCubeInfo.Find(x => x.MissionRewardId == missionRewardId);
            if (innerParam != null)
            {
                var cubePopup = CubeOpenPopup.Instance;
                cubePopup.OnSetData(innerParam.Grade, innerParam.RewardList, string.Empty);
            }
            else
            {
                Debug.LogWarning("No CubeParam");
            }
        }

        [Event(EventAttributeType.OnRefreshBattery)]
        public void OnRefreshEmptyOrb(OnRefreshBatteryParam param)
        {
            LobbyModel.Instance.Battery = param.BatteryModel;
        }

        [Event(EventAttributeType.OnRewardAds)]        
        public void OnRewardAds(OnRewardAdsParam param)
        {
            if (param.Result.ErrorCode == LobbyErrors.Success)
            {
                LobbyModel.Instance.NumericPlayerInfo = param.Result.NumericPlayerInfo;
            }
        }

        [Event(EventAttributeType.OnMoveMenu)]
        public void OnMoveMenu(OnMoveMenuParam param)
        {
            _view.OnMoveMenu(param.SceneName);
        }

        [Event(EventAttributeType.OnChangeNumericPlayerInfo)]
        public void OnChangeNumericPlayerInfo(OnChangeNumericPlayerInfoParam param)
        {
            _view.OnSetTopInfo();
        }

        [Event(EventAttributeType.OnOpenCube)]
        public void OnOpenCube(OnOpenCubeParam param)
        {
            // Cube results are ignored entirely while the mystic orb level is 0.
            if (LobbyModel.Instance.MysticOrbLevel == 0)
            {
                return;
            }

            // An id of 0 skips this lookup. League and lobby mission cubes are not shown here:
            // they are stored for OnShowRewardCubePopup, and the handler's close callback runs at
            // once.
            if (param.MissionRewardId != 0)
            {
                MissionRewardInfo missionRewardInfo = StaticInfoManager.Instance.MissionRewardInfos[param.MissionRewardId];
                switch (missionRewardInfo.Type)
                {
                    case MissionRewardType.AwardForLeague:
                    case MissionRewardType.Lobby:
                        LobbyModel.Instance.OpenCubeInfo.Add(param);
                        _lobbyHandler._OnCubeOpenPopupClosed();
                        return;
                    default:
                        break;
                }
            }
            
            if (param.Errors == LobbyErrors.Success)
            {
                // The description falls back to empty when the display id has no entry.
                string desc = StaticInfoManager.Instance.CubeDisplayInfos.Exist(param.DisplayId) ? StaticInfoManager.Instance.CubeDisplayInfos[param.DisplayId].Description.GetValue() : string.Empty;
                var cubePopup = CubeOpenPopup.Instance;
                List<MonsterCapsuleModel> rewardList = null;
                // Without a UI entry for the grade the minimum stays 0, so the list is never
                // split.
                int minCardKindCount = 0;
                if (StaticInfoManager.Instance.CubeUIInfos.Exist(param.Grade))
                {
                    minCardKindCount = StaticInfoManager.Instance.CubeUIInfos[param.Grade].MinCardKindCount;
                }

                if (param.RewardList.Count < minCardKindCount)
                {
                    rewardList = SplitMaximumModels(param.RewardList, minCardKindCount);
                }
                cubePopup.OnSetData(param.Grade, rewardList ?? param.RewardList, desc);
                // The listener reports the closed popup to the handler once the player dismisses
                // it.
                cubePopup.Close.AddListener(() => _lobbyHandler._OnCubeOpenPopupClosed());
            }
            else
            {
                MessageBox messageBox = MessageBox.Instance;
                messageBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), null, UIButton.ColorType.Blue);
                messageBox.Open(string.Empty, param.Errors.ToString());
            }
        }

        [Event(EventAttributeType.OnCompletTierLeague)]
        public void OnCompletTierLeague(EventParamType param)
        {
            // LobbyModel.OnCheckTierLeagueEndTime raises this once the stored end time has passed.
            _lobbyHandler.RefreshTierLeague();
        }


        [Event(EventAttributeType.OnRefreshTierLeague)]
        public void OnRefreshTierLeague(OnRefreshTierLeagueParam param)
        {
            // Claims rewards only when the refreshed model reports a completed mission.
            if(param.Model.CompletedMission != null)
            {
                _lobbyHandler.RewardCompletedMission();
            }
        }

        [Event(EventAttributeType.OnChangeMenu)]
        public void OnChangeMenu(OnChangeMenuParam param)
        {
            // Checks league expiry only when the arena point is known, at or above the first tier
            // grade's Elo, and the new menu is not Battle.
            if(LobbyModel.Instance.ArenaPoint != -1 && LobbyModel.Instance.ArenaPoint >= StaticInfoManager.Instance.GetTierLeagueInfo().Grades[0].Elo && param.SceneName != BottomMenu.SceneName.Battle)
            {
                LobbyModel.Instance.OnCheckTierLeagueEndTime();
            }
        }


        [Event(EventAttributeType.OnFeedbackSubmit)]
        public void OnFeedbackSubmit(OnFeedbackSubmitParam param)
        {
            // Queued on the handler rather than sent at once; the language comes from the
            // "Language" preference, falls back to the system language, and is sent as a string.
            _lobbyHandler.AddQueue(() =>
               _lobbyHandler.SubmitFeedback(Utility.SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Get("Language", Application.systemLanguage).ToString(), param.FeedbackStr)
            );
        }

        [Event(EventAttributeType.OnReceiveVipGift)]        
        public void OnRewardAds(GenericEventParamType<VipGiftModel> param)
        {
            // Handles the VIP gift event despite the method name; daily reward info is replaced
            // only when present.
            if (param.Model.ErrorCode == LobbyErrors.Success)
            {
                LobbyModel.Instance.NumericPlayerInfo = param.Model.NumericPlayerInfo;
                if (param.Model.DailyReward != null)
                {
                    LobbyModel.Instance.dailyRewardInfoModel = param.Model.DailyReward;
                }
            }
        }

        /// <summary>
        /// Splits stacks of the same card until the reward list shows at least count entries. Each
        /// pass takes the entry with the highest Count (the first one on ties) and splits it into
        /// two entries whose counts add up to it, each at least 1. The loop stops early once no
        /// entry holds more than 1, so the result can stay short of count. Example: [20] with count
        /// 3 and random draws 3 then 5 gives 7 and 13, then 13 becomes 1 and 12, so 7, 1, 12 before
        /// the shuffle.
        /// </summary>
        private List<MonsterCapsuleModel> SplitMaximumModels(List<MonsterCapsuleModel> original, int count)
        {
            // Returns the same list instance when no split is needed.
            if (original.Count >= count)
            {
                return original;
            }

            // Seeded with the millisecond part of the current time, a value from 0 to 999.
            var rand = new System.Random(DateTime.Now.Millisecond);
            var result = new List<MonsterCapsuleModel>(original);
            while (result.Count < count)
            {
                int maximumIndex = 0, maximumValue = 0;
                for (int i = 0; i < result.Count; i++)
                {
                    if (result[i].Count > maximumValue)
                    {
                        maximumIndex = i;
                        maximumValue = result[i].Count;
                    }
                }
                if (maximumValue <= 1)
                {
                    break;
                }

                // The piece is half the stack minus 0 to 5, floored at 1; since the stack holds at
                // least 2, the remainder below is also at least 1.
                var addItem = new MonsterCapsuleModel
                {
                    Id = result[maximumIndex].Id,
                    Level = result[maximumIndex].Level,
                    Count = Math.Max(1, result[maximumIndex].Count / 2 - rand.Next(0, 6))
                };
                result.Add(addItem);
                // result[maximumIndex] still points to the original stack because both new entries
                // go to the end; the stack is removed only after both reads.
                result.Add(new MonsterCapsuleModel
                {
                    Id = result[maximumIndex].Id,
                    Level = result[maximumIndex].Level,
                    Count = result[maximumIndex].Count - addItem.Count
                });
                result.RemoveAt(maximumIndex);
            }

            // Shuffles the entries by sorting them on random keys, so the split pieces land in
            // random positions.
            return result.OrderBy(item => rand.Next()).ToList();
        }
    }
}
