using System;
using System.Collections.Generic;
using Common.StaticData.Ranking;
using Common.StaticData.Shop;
using Common.StaticInfo;
using Common.Types;
using Net.WWW.Model;

namespace UI2.Lobby.Shop
{
    /// <summary>
    /// The shop's purchase limits: a product limited by count may be bought BuyLimitCount times
    /// per period of its BuyLimitType (a day, a week from Sunday, a month or a league season, all
    /// in UTC; for ever when Permanently). A product with no history has not been bought.
    /// </summary>
    public static class Helper
    {
        public static bool CanBuy(DateTime now, ProductInfo product, ShopHistoryItem history)
        {
            if (history == null || !IsLimited(product))
            {
                return true;
            }

            if (IsBuyLimitCounterReset(now, product, history))
            {
                return true;
            }

            return history.numBuyCount < product.BuyLimitCount;
        }

        /// <summary>
        /// Whether the period of the last purchase has ended, so the bought count starts again
        /// from zero.
        /// </summary>
        public static bool IsBuyLimitCounterReset(DateTime now, ProductInfo product, ShopHistoryItem history)
        {
            if (history == null)
            {
                return true;
            }

            DateTime last = history.dtmUpdated;
            switch (product.BuyLimitType)
            {
                case BuyLimitType.Daily:
                    return last.Date != now.Date;
                case BuyLimitType.Weekly:
                    return last.Date.AddDays(-(int)last.DayOfWeek) != now.Date.AddDays(-(int)now.DayOfWeek);
                case BuyLimitType.Monthly:
                    return last.Year != now.Year || last.Month != now.Month;
                case BuyLimitType.TierLeagueSeason:
                    return last < GetSeasonStartTime(now);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Counts the event offers that can be bought now; with checkTime, only those whose time
        /// window holds the present.
        /// </summary>
        public static int GetActiveEventElements(List<ShopListItem> list, List<ShopHistoryItem> histories, bool checkTime)
        {
            if (list == null)
            {
                return 0;
            }

            int count = 0;
            DateTime now = DateTime.UtcNow;
            foreach (ShopListItem item in list.FindAll(x => x.TabType == ShopTabType.Event))
            {
                if (checkTime && (now < item.StartTime || now > item.EndTime))
                {
                    continue;
                }

                ShopHistoryItem history = histories == null ? null : histories.Find(x => x.numProductId == item.ProductId);
                if (!CanBuy(now, StaticInfoManager.Instance.ShopProductInfos[item.ProductId], history))
                {
                    continue;
                }

                count++;
            }

            return count;
        }

        private static bool IsLimited(ProductInfo product)
        {
            return product.BuyLimitCount > 0 && product.BuyLimitType != BuyLimitType.Unknown && product.BuyLimitType != BuyLimitType.Unlimited;
        }

        /// <summary>
        /// Seasons follow one another every PeriodMins from the league's StartTime.
        /// </summary>
        private static DateTime GetSeasonStartTime(DateTime now)
        {
            TierLeagueInfoData league = StaticInfoManager.Instance.GetTierLeagueInfo().LeagueInfo;
            int index = (int)Math.Abs((now - league.StartTime).TotalMinutes) / league.PeriodMins;
            return league.StartTime.AddMinutes(index * league.PeriodMins);
        }
    }
}
