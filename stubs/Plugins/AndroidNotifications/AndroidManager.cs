// Stand-in for the Android local notifications plug-in: no system tray here, so notifications are
// kept in memory by id until cancelled; one whose time has come counts as displayed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Notification
{
    public static class AndroidManager
    {
        private static readonly Dictionary<int, DateTime> _scheduled = new Dictionary<int, DateTime>();
        private static int _lastId;

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, AndroidIcon smallIcon)
        {
            return Send(new AndroidParams
            {
                Id = ++_lastId,
                Delay = delay,
                Title = title,
                Message = message,
                Ticker = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor,
            });
        }

        private static int Send(AndroidParams notificationParams)
        {
            _scheduled[notificationParams.Id] = DateTime.UtcNow.Add(notificationParams.Delay);
            Debug.Log(string.Format("Android notification {0} in {1}: {2}", notificationParams.Id, notificationParams.Delay, notificationParams.Title));
            return notificationParams.Id;
        }

        public static void Cancel(int id)
        {
            _scheduled.Remove(id);
        }

        public static void CancelAll()
        {
            _scheduled.Clear();
        }

        public static void CancelAllDisplayedNotifications()
        {
            foreach (var id in _scheduled.Where(s => s.Value <= DateTime.UtcNow).Select(s => s.Key).ToList())
            {
                _scheduled.Remove(id);
            }
        }
    }
}
