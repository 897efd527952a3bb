/*
 * Plain data holder for one Android notification: id, group, delay, texts, icons and colour, with
 * sound, vibration and light on by default.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace Notification
{
    public class AndroidParams
    {
        public int Id;
        public string GroupName;
        public string GroupSummary;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public AndroidIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
    }
}
