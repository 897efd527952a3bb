/*
 * Event payload mapping item ids to their price strings for the cash shop.
 */
using System.Collections.Generic;

namespace Events
{
    public class OnShopCashInfoParam : EventParamType
    {
        public Dictionary<int, string> IdPriceList;
    }
}
