/*
 * Holds the lobby's player state in one lazily created instance that the lobby managers read and
 * write. The setters of ArenaPoint, NumericPlayerInfo, Battery, EmptyCube and Achievement send a
 * change event through the event system on every assignment, so assigning a property also notifies
 * listeners. ArenaPoint derives MysticOrbLevel and MysticOrbChangeState from the new value.
 * NumericPlayerInfo and PeriodicMissions keep the previous values for comparison.
 * OnCheckTierLeagueEndTime turns the stored end time into an OnCompletTierLeague event.
 */
using Common;
using Common.StaticInfo;
using Events;
using Net.WWW.Model;
using Net.WWW.Model.Ranking;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utility;
using static UI2.Lobby.Common.BottomMenu;

namespace UI2.Lobby
{
    public class LobbyModel
    {
        public string Nickname = string.Empty;
        /// <summary>
        /// -1 marks an arena point that has not arrived yet; the setter and LobbyManager both test
        /// for it.
        /// </summary>
        private int arenaPoint = -1;
        private int bestArenaPoint = -1;
        private NumericPlayerInfoModel numericPlayerInfo;
        private NumericPlayerInfoModel prevNumericPlayerInfo;
        /// <summary>
        /// Stays -1 until the arena point changes while one is already stored; after that it is 0
        /// for the same orb level, 1 for a higher level and 2 for a lower one.
        /// </summary>
        public int MysticOrbChangeState = -1;
        public int MysticOrbLevel = 0;

        public DailyRewardInfoModel dailyRewardInfoModel;
        public WeeklyLeagueModel WeeklyLeague;
        public PlayerInfoModel PlayerInfo;
        public DynamicInfoModel DynamicInfo;
        public Dictionary<int, bool> MissionClearList;
        private BatteryModel _battery;
        private EmptyCubeModel _emptyCube;
        private AchievementModel _achievement;
        private List<PeriodicMissionModel> _prevPeriodicMissions = new List<PeriodicMissionModel>();
        private List<PeriodicMissionModel> _currentPeriodicMissions = new List<PeriodicMissionModel>();
        public ShopListResponseModel ShopInfo;
        public Dictionary<int, string> ShopCashInfo;
        public List<int> TakeNewCard = new List<int>();

        public bool IsBattlePlay = true;
        public bool isLose = false;
        public int PopupOrder = 10;

        public StatusAdsModel StatusAdsModel;
        public bool IsInit;
        public bool IsPlayerLevelUp;
        public bool IsReturnLobby;

        public DateTime TierLeagueEndTime;
        public bool IsCraftCube;

        public List<PeriodicMissionModel> PrevPeriodicMissions
        {
            get
            {
                return _prevPeriodicMissions;
            }
        }

        public List<OnOpenCubeParam> OpenCubeInfo = new List<OnOpenCubeParam>();

        public List<PeriodicMissionModel> PeriodicMissions
        {
            get
            {
                return _currentPeriodicMissions;
            }
            set
            {
                // The previous list takes the current entries before the current list is refilled
                // from value; both lists stay the same instances, so references taken from the
                // getters see the update.
                _prevPeriodicMissions.Clear();
                _prevPeriodicMissions.AddRange(_currentPeriodicMissions);
                _currentPeriodicMissions.Clear();
                _currentPeriodicMissions.AddRange(value);
            }
        }

        private static LobbyModel _instance;
        public static LobbyModel Instance
        {
            get
            {
                // Created on first access and never replaced afterwards.
                if (_instance == null)
                {
                    _instance = new LobbyModel();
                }

                return _instance;
            }
        }

        public int ArenaPoint
        {
            get
            {
                return arenaPoint;
            }
            set
            {
                // PreviousArenaPoint and the orb level change only for a different value, but
                // OnChangeArenaPoint is sent on every assignment.
                if (value != arenaPoint)
                {
                    this.PreviousArenaPoint = arenaPoint;
                    try
                    {
                        int nextMysticOrbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(value);
                        // With no earlier arena point, the change state is left as it is.
                        if (arenaPoint != -1)
                        {
                            if (MysticOrbLevel > nextMysticOrbLevel)
                                MysticOrbChangeState = 2;
                            else if (MysticOrbLevel < nextMysticOrbLevel)
                                MysticOrbChangeState = 1;
                            else
                                MysticOrbChangeState = 0;
                        }

                        int beforeBattleLevel = MysticOrbLevel;
                        MysticOrbLevel = nextMysticOrbLevel;
                        if (beforeBattleLevel != MysticOrbLevel)
                        {
                            // Carries the old and new level and fires only when the level actually
                            // changes.
                            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeMysticOrbLevel, new OnChangeMysticOrbLevelParam(beforeBattleLevel, MysticOrbLevel));
                        }
                    }
                    catch
                    {
                        UnityEngine.Debug.LogError("arenaPoint가 max 보다큼 1로 변경해줌");
                        // If the level lookup throws, the stored point becomes 1 and the level is
                        // taken for 1; no orb-level event is sent on this path.
                        value = 1;
                        MysticOrbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(value);
                    }
                }
                arenaPoint = value;

                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeArenaPoint, new OnChangeArenaPointParam(arenaPoint, MysticOrbLevel));
            }
        }




        public int BestArenaPoint
        {
            get
            {
                return bestArenaPoint;
            }
            set
            {
                bestArenaPoint = value;
            }
        }

        public int PreviousArenaPoint { get; set; }

        public NumericPlayerInfoModel NumericPlayerInfo
        {
            get
            {
                return numericPlayerInfo;
            }
            set
            {
                // The snapshot copies only Gold, Elixir, Exp and Jewel; on the first assignment it
                // is a new empty model.
                if (numericPlayerInfo != null)
                {
                    prevNumericPlayerInfo = new NumericPlayerInfoModel
                    {
                        Gold = numericPlayerInfo.Gold,
                        Elixir = numericPlayerInfo.Elixir,
                        Exp = numericPlayerInfo.Exp,
                        Jewel = numericPlayerInfo.Jewel
                    };
                }
                else
                {
                    prevNumericPlayerInfo = new NumericPlayerInfoModel();
                }

                numericPlayerInfo = value;
                // LobbyManager listens for this event to refresh the top bar.
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeNumericPlayerInfo, new OnChangeNumericPlayerInfoParam(numericPlayerInfo));
            }
        }

        public NumericPlayerInfoModel PrevNumericPlayerInfo
        {
            get
            {
                return prevNumericPlayerInfo;
            }
        }

        public BatteryModel Battery
        {
            get
            {
                return _battery;
            }
            set
            {
                _battery = value;
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeBattery, new EventParamType());
            }
        }

        public EmptyCubeModel EmptyCube
        {
            get
            {
                return _emptyCube;
            }
            set
            {
                _emptyCube = value;
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeEmptyCube, new EventParamType());
            }
        }

        public void OnCheckTierLeagueEndTime()
        {
            // Fires when the end time is now or already past; a DateTime that was never set holds
            // its default minimum value, so it fires then too.
            if (TierLeagueEndTime <= DateTime.UtcNow)
            {
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnCompletTierLeague, new EventParamType());
            }
        }


        public AchievementModel Achievement
        {
            get
            {
                return _achievement;
            }
            set
            {
                _achievement = value;
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeAchievement, new EventParamType());
            }
        }
    }
}
