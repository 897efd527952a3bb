/*
 * Filters a shop list response so that at most one hidden product is shown as a time-limited
 * offer, then publishes the list and registers products for billing. UpdateUI collects the hidden
 * items and asks PickAPeriodicProduct for a tier-league offer first, falling back to a mystic-orb
 * offer. The picker looks each hidden item's events up in static shop event data and hands off to
 * a type-specific check. Both checks need a matching local achievement and no counted purchase,
 * and both consult DisplayManager. DisplayManager keeps a per-product first-display time in player
 * prefs and decides whether the one-day window is open or the 21-day interval has passed. Season
 * numbers come from the static tier league start time and period length.
 */
using Achievement;
using Billing;
using Common.StaticData.Ranking;
using Common.StaticData.Shop;
using Common.StaticInfo;
using Common.Types;
using Events;
using Net.WWW.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using UnityEngine;

namespace AchieveShop
{ 
    /// <summary>
    /// Owns one LocalAchievementManager and one DisplayManager for its lifetime; the display
    /// manager loads any saved display times when it is constructed.
    /// </summary>
    public class ListManager
    {
        private LocalAchievementManager _achievementManager;
        private DisplayManager _displayManager;

        public ListManager()
        {
            _achievementManager = new LocalAchievementManager();
            _displayManager = new DisplayManager();
        }

        public LocalAchievementManager GetLocalAchievement()
        {
            return _achievementManager;
        }

        public void UpdateUI(ShopListResponseModel result)
        {
            // A null list skips everything, including the OnShopInfo event and the billing setup.
            if(result.List == null)
            {
                return;
            }

            List<ShopListItem> realProducts = null;

            var hideList = result.List.Where(x => x.IsHide).ToList();
            if (hideList.Count > 0)
            {
                // The copy keeps every product, hidden ones included, so billing is initialized
                // with the full catalogue while only result.List is trimmed for display.
                realProducts = new List<ShopListItem>(result.List);
                // Tier-league offers take priority; a mystic-orb offer is looked for only when no
                // tier-league item qualifies.
                var addItem = PickAPeriodicProduct(hideList, result.Histories, ShopEventType.TierLeague, LocalAchievementType.TierLeague);
                if(addItem == null)
                {
                    addItem = PickAPeriodicProduct(hideList, result.Histories, ShopEventType.MysticOrb, LocalAchievementType.MysticOrb);
                }

                if (addItem != null)
                {
                    // Taking the chosen item out of hideList is what lets it survive the RemoveAll
                    // below.
                    hideList.Remove(hideList.First(x => x.Id == addItem.Id));
                }

                // This changes the response's own list in place, so later users of result see the
                // trimmed list.
                result.List.RemoveAll(l => hideList.Contains(l));

                if (addItem != null)
                {
                    // The chosen entry becomes a visible, non-permanent item carrying the computed
                    // window and renew flag.
                    var index = result.List.FindIndex(x => x.Id == addItem.Id);

                    result.List[index].Permanent = false;
                    result.List[index].IsHide = false;
                    result.List[index].StartTime = addItem.StartTime;
                    result.List[index].EndTime = addItem.EndTime;
                    result.List[index].IsRenew = addItem.IsRenew;
                }
            }

            EventSystem.Instance.SendMessage(EventAttributeType.OnShopInfo, new OnShopInfoParam(result));
            // With no hidden items, realProducts stays null and result.List is used unchanged.
            BillingManager.Instance.InitializeProductList(realProducts ?? result.List);
        }

        private PeriodicShopItem PickAPeriodicProduct(List<ShopListItem> hideList, List<ShopHistoryItem> histories, ShopEventType eventType, LocalAchievementType achievementType)
        {
            try
            {
                if (hideList == null)
                {
                    return null;
                }

                var now = DateTime.UtcNow;
                // Hidden items are tried from the end of the list backwards, and the first item
                // whose event yields an offer wins. A continue inside the switch moves on to that
                // item's next event.
                foreach (var item in hideList.Reverse<ShopListItem>())
                {
                    foreach (var eventId in item.Events)
                    {
                        if (StaticInfoManager.Instance.ShopEventInfos.Exist(eventId) == false)
                        {
                            continue;
                        }

                        var eventInfo = StaticInfoManager.Instance.ShopEventInfos[eventId];

                        if (eventInfo.Type != eventType)
                        {
                            continue;
                        }

                        switch (eventType)
                        {
                            case ShopEventType.TierLeague:
                                // The event's string value must name a ConsumeGrade member, or
                                // Enum.Parse throws and the catch below yields null. The grade's
                                // integer value selects the achievement.
                                ConsumeGrade consumeGrade = (ConsumeGrade)Enum.Parse(typeof(ConsumeGrade), eventInfo.StringValue);
                                var displayTierLeagueProduct = GetDisplayTierLeagueProduct(
                                    hideList, histories, item, now, _achievementManager.Get(achievementType, (int)consumeGrade));
                                if (displayTierLeagueProduct == null)
                                {
                                    continue;
                                }

                                return displayTierLeagueProduct;
                                
                            case ShopEventType.MysticOrb:
                                // Mystic-orb events key the achievement by the event's integer
                                // value instead.
                                var displayMysticOrbProduct = GetDisplayMysticOrbProduct(
                                    hideList, histories, item, now, _achievementManager.Get(achievementType, eventInfo.IntValue));
                                if (displayMysticOrbProduct == null)
                                {
                                    continue;
                                }

                                return displayMysticOrbProduct;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a failed parse or a missing static entry, is logged and
                // ends the search with no offer.
                Debug.Log(String.Format("{0} {1}", e.Message, e.StackTrace));
            }
            
            return null;
        }

        private PeriodicShopItem GetDisplayTierLeagueProduct(
            List<ShopListItem> hideList, List<ShopHistoryItem> histories, 
            ShopListItem item, DateTime now, AchievementInfo achieve)
        {
            if (achieve == null)
            {
                return null;
            }

            var currenSeason = CalculateSeason(now);
            var history = histories == null ? null : histories.Find(x => x.numProductId == item.ProductId);
            // A purchase with a positive count whose update time has the same season index as now
            // hides the item until the season index changes.
            if (history != null && history.numBuyCount > 0 && CalculateSeason(history.dtmUpdated) == currenSeason)
            {
                return null;
            }

            DateTime displayTime = _displayManager.Get(item.ProductId);
            // A missing record (default DateTime) or one from another season starts a fresh window
            // at now. Each new season therefore shows the offer without waiting for the 21-day
            // interval.
            if (displayTime == default(DateTime) || CalculateSeason(displayTime) != currenSeason)
            {
                displayTime = now;
                _displayManager.Set(item.ProductId, displayTime);
            }
            else
            {
                bool unUse = false;
                // Within the same season the shared display rules apply; the renew flag is
                // discarded, so IsRenew stays false.
                if (_displayManager.IsDisplay(item.ProductId, now, out unUse) == false)
                {
                    return null;
                }
            }

            var periodicItem = new PeriodicShopItem();
            periodicItem.Id = item.Id;
            periodicItem.StartTime = displayTime;
            periodicItem.EndTime = periodicItem.StartTime.AddDays(1);
            periodicItem.IsRenew = false;

            var seasonEndTime = GetCurrentLeagueEndTime();
            // The one-day window is clipped to the league end. Example: displayTime at 20:00 with
            // the season ending at 06:00 the next day gives an EndTime of 06:00 instead of 20:00.
            if (periodicItem.EndTime > GetCurrentLeagueEndTime())
            {
                periodicItem.EndTime = seasonEndTime;
            }

            return periodicItem;
        }

        private PeriodicShopItem GetDisplayMysticOrbProduct(
            List<ShopListItem> hideList, List<ShopHistoryItem> histories, 
            ShopListItem item, DateTime now, AchievementInfo achieve)
        {
            if (achieve == null)
            {
                return null;
            }

            // Any recorded purchase with a positive count hides the mystic-orb item, with no
            // season check.
            var history = histories != null && histories.Exists(x => x.numProductId == item.ProductId && x.numBuyCount > 0);
            if (history == true)
            {
                return null;
            }

            bool isRenew = false;
            // IsDisplay may store a new display time on a first show or a renewal, so the Get
            // below reads the updated start.
            if (_displayManager.IsDisplay(item.ProductId, now, out isRenew) == false)
            {
                return null;
            }

            var periodicItem = new PeriodicShopItem();
            periodicItem.Id = item.Id;
            periodicItem.StartTime = _displayManager.Get(item.ProductId);
            periodicItem.EndTime = periodicItem.StartTime.AddDays(1);
            periodicItem.IsRenew = isRenew;

            return periodicItem;
        }

        /// <summary>
        /// Times before the league start never count as a season change.
        /// </summary>
        public static bool IsChangeSeason(DateTime eloUpdate, DateTime now)
        {
            var info = StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;
            if (eloUpdate < info.StartTime)
            {
                return false;
            }

            var beforeSeason = CalculateSeason(eloUpdate);
            var nowSeason = CalculateSeason(now);

            return nowSeason != beforeSeason;
        }

        public static int CalculateSeason(DateTime dateTime)
        {
            var info = StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;
            // The absolute minute distance is cast to int before dividing. Example: with
            // PeriodMins 10080, a time 25000 minutes after StartTime gives 25000 / 10080 = 2.
            return (int)Math.Abs((info.StartTime - dateTime).TotalMinutes) / info.PeriodMins;
        }

        static private DateTime GetCurrentLeagueEndTime()
        {
            var info = StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;

            // The current season ends where the next index starts. Example: season 2 with
            // PeriodMins 10080 ends 30240 minutes after StartTime.
            return info.StartTime.AddMinutes((CalculateSeason(DateTime.UtcNow) + 1) * info.PeriodMins);
        }
    }

    /// <summary>
    /// Maps product id to display start time, loaded from and saved to player prefs under one key;
    /// default(DateTime) means no record.
    /// </summary>
    public class DisplayManager
    {
        const string PrefsKey = "ShopManager";
        const int DisplayIntervalDay = 21;
        Dictionary<int, DateTime> _displayTime;

        public DisplayManager()
        {
            _displayTime = SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Get<Dictionary<int, DateTime>>(PrefsKey);
            if (_displayTime == null)
            {
                _displayTime = new Dictionary<int, DateTime>();
            }
        }

        public void Set(int productId, DateTime displayTime)
        {
            Debug.Log(String.Format("{0} SET: {1}", productId, displayTime.ToString()));

            _displayTime[productId] = displayTime;
            // Each Set writes the whole dictionary back, so every change is persisted at once.
            SingletonMonoBehaviour<PlayerPrefsManager>.Instance.Set(PrefsKey, _displayTime);
        }

        public DateTime Get(int productId)
        {
            if (_displayTime.ContainsKey(productId) == false)
            {
                return default(DateTime);
            }

            return _displayTime[productId];
        }

        public bool IsDisplay(int productId, DateTime now, out bool isRenew)
        {
            isRenew = false;
            var current = Get(productId);
            if (current == default(DateTime))
            {
                Set(productId, now);
                return true;
            }

            Debug.Log(String.Format("{0}: current : {1}", productId, current.ToString()));

            var endTime = current.AddDays(1);
            Debug.Log(String.Format("{0}: endTime : {1}", productId, endTime.ToString()));

            Debug.Log(String.Format("{0}: lastDisplay : {1}", productId, current.AddDays(DisplayIntervalDay).ToString()));

            // Example with a record at day 0: now at day 0.5 is inside the window and returns
            // true, day 5 returns false, and day 22 is past the interval, so the record is reset
            // to now with isRenew true. A now exactly equal to the stored time is outside the
            // window and returns false.
            if (now > current && now < endTime)
            {
                return true;
            }

            var lastDisplay = current.AddDays(DisplayIntervalDay);
            if (now < lastDisplay)
            {
                return false;
            }

            isRenew = true;
            Set(productId, now);
            return true;
        }
    }
}
