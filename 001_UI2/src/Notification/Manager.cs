/*
 * Schedules and cancels local notifications for battery refills, periodic mission refills,
 * retention reminders and a make-cube reminder, all through Notifier. Each refresh first cancels
 * the pending notification of its type. It then schedules a new one if a future time remains,
 * computed from server counts and last-receive times plus a 60-second margin. IsUseNotification,
 * loaded from prefs, gates most entry points. RefreshAll clears everything and rebuilds the
 * retention, battery and mission notifications from login data.
 */
using System;
using System.Collections.Generic;
using Common.StaticInfo;
using Net.WWW.Model;
using Utility;

namespace Notification
{
    public class Manager
    {
        public static bool IsUseNotification = true;

        public static void Init()
        {
            Notifier.CancelAllDisplayedNotifications();
        }

        // 타이틀에서 로컬 세팅 정보를 읽어와서  OnOff 설정
        public static void UpdateOptionFromPrefs()
        {
            // 노티피케이션 세팅 값
            if (!PlayerPrefsManager.Instance.Contains("IsUseNotification")) return;
            // The false default is never reached, because the key was checked just above.
            IsUseNotification = PlayerPrefsManager.Instance.Get("IsUseNotification", false);
        }

        // 배터리 상태 갱신
        public static void RefreshBattery(BatteryModel battery)
        {
            if (!IsUseNotification) return;
            if (battery == null) return;

            // Both battery notifications are cancelled before the full check, so a full battery
            // leaves neither pending.
            Notifier.Cancel(Types.OnBatteryCharged);
            Notifier.Cancel(Types.BatteryIsFull);

            if (battery.count >= battery.maxCount) return;

            var now = DateTime.UtcNow;
            var passed = (int)(now - battery.lastReceive).TotalSeconds;

            // Example: maxCount 5, count 2, interval 600 s and 100 s since lastReceive give
            // fillCount 3, a next-charge end of 600-100+60 = 560 s and a full total of
            // 600*3-100+60 = 1760 s.
            var fillCount = battery.maxCount - battery.count;
            // With exactly one charge missing, the next-charge time would equal the full time, so
            // only the full notification is scheduled.
            if (fillCount > 1)
            {
                var interval = StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond;
                var end = interval - passed + 60;
                if (end > 0)
                {
                    Notifier.Notify(Types.OnBatteryCharged, now, TimeSpan.FromSeconds(end),
                        Localizing.Instance.GetValue("Notification.Craft.OnBatteryCharged"));
                }
            }

            var total = StaticInfoManager.Instance.GameLogicInfo.Numerics.BatteryChargeIntervalSecond * fillCount - passed + 60;
            if (total > 0)
            {
                Notifier.Notify(Types.BatteryIsFull, now, TimeSpan.FromSeconds(total),
                    Localizing.Instance.GetValue("Notification.Craft.BatteryIsFull"));
            }
        }

        // 미션 상태 갱신
        public static void RefreshPeriodicMissions(List<PeriodicMissionModel> missions)
        {
            if (!IsUseNotification) return;
            if (missions == null) return;

            foreach (var mission in missions)
            {
                // Missions of types other than WinELOMatch and MakeCube schedule nothing.
                var missionStatic =
                    StaticInfoManager.Instance.PeriodicMissionInfos[mission.id];

                if (missionStatic.Type == Common.Types.PeriodMissionType.WinELOMatch)
                {
                    RefreshFirstPeriodicMission(Types.OnWinELOMatchRefilled, mission, missionStatic);
                    RefreshFullPeriodicMission(Types.WinELOMatchIsFull, mission, missionStatic);
                }
                else if (missionStatic.Type == Common.Types.PeriodMissionType.MakeCube)
                {
                    RefreshFirstPeriodicMission(Types.OnMakeCubeRefilled, mission, missionStatic);
                    RefreshFullPeriodicMission(Types.MakeCubeIsFull, mission, missionStatic);
                }
            }

        }

        // 주기적인 미션 확인
        public static void RefreshFirstPeriodicMission(Types type
            , PeriodicMissionModel mission, Common.StaticData.Mission.PeriodicMissionInfo info)
        {
            if (mission == null) return;
            Notifier.Cancel(type);

            // Notifies for the next refill only while remaining plus completed is below
            // RepeatCount.
            var accumulate = mission.remainCount + mission.completeCount;
            if (accumulate >= info.RepeatCount) return;

            NotifyPeriodicMission(type, mission, info.Interval);
        }

        // 미션이 꽉찬 것을 확인해주는 알림
        public static void RefreshFullPeriodicMission(Types type
            , PeriodicMissionModel mission, Common.StaticData.Mission.PeriodicMissionInfo info)
        {
            if (!IsUseNotification) return;
            if (mission == null) return;
            Notifier.Cancel(type);

            var accumulate = mission.remainCount + mission.completeCount;
            if (accumulate >= info.AccumulateCount) return;

            // Example with RepeatCount 2 and AccumulateCount 6: accumulate 1 gives multi 6/2 = 3,
            // and accumulate 3 gives (6-3)/2 = 1 by integer division. RepeatCount must not be
            // zero.
            var multi = 1;
            if (accumulate < info.RepeatCount)
            {
                multi = info.AccumulateCount / info.RepeatCount;
            }
            else
            {
                multi = (info.AccumulateCount - accumulate) / info.RepeatCount;
            }
            NotifyPeriodicMission(type, mission, info.Interval * multi);
        }

        public static void NotifyPeriodicMission(Types type, PeriodicMissionModel mission, int interval)
        {
            var now = DateTime.UtcNow;
            // Time left is the interval minus seconds since lastReceive, plus 60 s; a result of
            // zero or less schedules nothing. The localization key is built from the type's name.
            var passed = (int)(now - mission.lastReceive).TotalSeconds;

            var end = interval - passed + 60;
            if (end > 0)
            {
                Notifier.Notify(type, now, TimeSpan.FromSeconds(end),
                    Localizing.Instance.GetValue(string.Format("Notification.PeriodicMission.{0}", type)));
            }
        }

        /// <summary>
        /// Reserves the reminder only when there are empty cubes, elo is positive and the battery
        /// is exactly full.
        /// </summary>
        public static void RefreshWhyNotMakeCube(EmptyCubeModel emptyCube, BatteryModel battery, int elo)
        {
            if (!IsUseNotification) return;
            if (emptyCube == null || emptyCube.count <= 0) return;
            if (elo <= 0) return;
            if (battery == null || battery.count != battery.maxCount) return;

            ReserveWhyNotMakeCube();
        }

        // 왜 블럭 생성안했니 알림
        public static void ReserveWhyNotMakeCube()
        {
            if (!IsUseNotification) return;
            // Cancelling first keeps a single reminder pending, pushed back to five minutes from
            // now on each call.
            CancelWhyNotMakeCube();
            Notifier.Notify(Types.WhyNotMakeCube, DateTime.UtcNow, TimeSpan.FromMinutes(5),
                Localizing.Instance.GetValue("Notification.Craft.WhyNotMakeCube"));
        }

        public static void CancelWhyNotMakeCube()
        {
            if (!IsUseNotification) return;
            Notifier.Cancel(Types.WhyNotMakeCube);
        }

        // 리텐션 알림
        public static void RefreshAll(LoginInfoModel loginInfo)
        {
            if (!IsUseNotification) return;
            if (loginInfo == null) return;
            var now = DateTime.UtcNow;
            // Clears pending Android notifications before the retention, battery and mission ones
            // are rebuilt.
            AndroidManager.CancelAll();

            Notifier.Cancel(Types.EnticeUser);
            Notifier.Notify(Types.EnticeUser, now, TimeSpan.FromDays(3),
                Localizing.Instance.GetValue("Notification.Retention.EnticeUser"));

            Notifier.Cancel(Types.EnticeUser24);
            Notifier.Notify(Types.EnticeUser24, now, TimeSpan.FromDays(1),
                Localizing.Instance.GetValue("Notification.Retention.EnticeUser24"));

            RefreshBattery(loginInfo.Battery);
            RefreshPeriodicMissions(loginInfo.PeriodicMissions);
            // On login the make-cube reminder is cancelled, not rescheduled.
            CancelWhyNotMakeCube();
        }

        public static void CancelAll()
        {
            // Walks every Types value, so each recorded notification is cancelled and its prefs
            // entry removed.
            foreach (Types type in Enum.GetValues(typeof(Types)))
            {
                Notifier.Cancel(type);
            }
        }
    }
}
