/*
 * Daily reward counters, with helpers that compute the next daily reset after a given update time
 * and test whether UtcNow is past it.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class DailyRewardInfoModel {
        public long oidAccount;
        public int numWinGold;
        public int numMatchElixir;
        public int numMatchCapsuleCount;
        public int matchHpElixir;
        public bool paidVip;
        public DateTime dtmUpdatedDaily;

        public static DateTime NextResetDaily(DateTime lastResetDaily, int timezone) {
            // Starts at the date's midnight minus the timezone hours and steps forward one day at
            // a time until it is not earlier than the last reset. With a last reset at 20:00 and
            // timezone 9, it starts at 15:00 the day before and ends at 15:00 the next day.
            var nextReset = lastResetDaily.Date.AddHours(-timezone);
            for (; lastResetDaily > nextReset;) nextReset = nextReset.AddDays(1);
            return nextReset;
        }

        public DateTime NextResetDaily(int timezone) {
            return NextResetDaily(dtmUpdatedDaily, timezone);
        }

        public static bool IsResetDaily(DateTime lastResetDaily, int timezone) {
            return DateTime.UtcNow > DailyRewardInfoModel.NextResetDaily(lastResetDaily, timezone);
        }

        public bool IsResetDaily(int timezone) {
            return DateTime.UtcNow > NextResetDaily(timezone);
        }
    }
}
