/*
 * Wraps AndroidManager so that each Types value has at most one recorded notification, whose id
 * and display time are kept in player prefs under the type's name. Notify with a type first
 * applies the quiet-hours rule in CanNotify, then schedules and records the notification. Cancel
 * with a type reads that record, cancels the id only if its time is still ahead, and deletes the
 * record. Times are UTC, shifted by LocalTimezone hours for the night check.
 */
using System;
using Common.Types;
using Common.StaticData.Mission;
using UnityEngine;
using Utility;

namespace Notification
{
    public class Notifier
    {
        [Serializable]
        public class PrefsData
        {
            public int Id;
            public DateTime DisplayTime;
        }

        public static bool IsUseNightNotification = false;
        /// <summary>
        /// CanNotify treats -99 as not yet set and then blocks all notifications, unless night
        /// notifications are allowed.
        /// </summary>
        public static int LocalTimezone = -99; // 현지 시간

        // 저장된 값으로 현재 설정
        public static void UpdateOptionFromPrefs()
        {
            // 노티피케이션 세팅 값
            if (!PlayerPrefsManager.Instance.Contains("IsUseNightNotification")) return;
            IsUseNightNotification = PlayerPrefsManager.Instance.Get("IsUseNightNotification", false);
        }

        // 노티 날릴 수 있는 시간인지 확인
        public static bool CanNotify(DateTime notificationTime)
        {
            if (IsUseNightNotification) return true;
            if (LocalTimezone == -99)
            {
                return false;
            }

            // Example: a UTC time of 13:00 with LocalTimezone 9 gives hour 22, which IsNight
            // rejects; with LocalTimezone 0, hour 13 is allowed.
            var nextHour = notificationTime.AddHours(LocalTimezone).Hour;
            if (IsNight(nextHour)) return false;

            return true;
        }

        private static bool IsNight(int hour)
        {
            // Night runs from 21:00 up to, but not including, 08:00.
            return hour >= 21 || hour < 8;
        }
       
        // Notify 날리기
        public static int Notify(TimeSpan delay, string message)
        {
            return AndroidManager.SendWithAppIcon(delay
                                                  , message
                                                  , string.Empty
                                                  , new Color(0, 0.6f, 1)
                                                  , AndroidIcon.Message);

        }


        // Notification 날린거 취소하기
        public static void Cancel(int id)
        {
            // An id of 0 cancels all scheduled notifications instead of one.
            if (id == 0)
            {
                AndroidManager.CancelAll();
            }
            else
            {
                AndroidManager.Cancel(id);
            }
        }

        public static void CancelAllDisplayedNotifications()
        {
            AndroidManager.CancelAllDisplayedNotifications();
        }

        public static void Notify(Types type, DateTime now, TimeSpan interval, string message)
        {
            var time = now.Add(interval);
            if (!CanNotify(time))
            {
                Debug.Log(string.Format("Notification disabled. {0} {1} {2} {3}", type.ToString(), now.ToString(), interval.ToString(), LocalTimezone));
                return;
            }

            // Overwrites any earlier record for this type, which is why callers cancel first so
            // the older id does not stay scheduled.
            PlayerPrefsManager.Instance.Set(type.ToString(), new PrefsData
            {
                Id = Notify(interval, message),
                DisplayTime = time
            });
            Debug.Log(string.Format("Notification: {0} {1}", type.ToString(), now.Add(interval)));
        }

        public static void Cancel(Types type)
        {
            var key = type.ToString();
            if (PlayerPrefsManager.Instance.Contains(key))
            {
                var now = DateTime.UtcNow;
                var prefs = PlayerPrefsManager.Instance.Get<PrefsData>(key, null);
                // A notification whose time has passed is not cancelled, but its record is still
                // removed.
                if (now < prefs.DisplayTime)
                {
                    Cancel(prefs.Id);
                }
                PlayerPrefsManager.Instance.Del(key);
                Debug.Log(string.Format("Cancel Notification: {0}", type.ToString()));
            }
        }
    }
}
