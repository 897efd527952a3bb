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
            int id = ++_lastId;
            _scheduled[id] = DateTime.UtcNow.Add(delay);
            Debug.Log(string.Format("Android notification {0} in {1}: {2}", id, delay, title));
            return id;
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
