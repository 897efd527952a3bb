/*
 * Shop data shapes. List entries carry a tab, visibility, events and a start-to-end window.
 * History entries hold buy counts per product. The file also defines periodic items, the list and
 * buy responses, and a response holding a single server URL.
 */
using System;
using System.Collections.Generic;
using Common.Types;

namespace Net.WWW.Model {
    
    [Serializable]
    public class ShopBuyResponseModel : DefaultResponseModel {
        /// <summary>
        /// ListId matches a ShopListItem's Id, which is kept separate from its ProductId.
        /// </summary>
        public int ListId;
        public int ProductId;
        public ShopHistoryItem History;
        public NumericPlayerInfoModel NumericPlayerInfo;
        public DynamicInfoModel DynamicInfo;
        /// <summary>
        /// These stay -1 when the JSON leaves them out, so no update can be told apart from a zero
        /// count.
        /// </summary>
        public int Battery = -1;
        public int EmptyCube = -1;
    }

    [Serializable]
    public class ShopHistoryItem {
        public int numProductId;
        public int numBuyCount;
        public DateTime dtmUpdated;
    }

    [Serializable]
    public class ShopListItem {
        public int Id;
        public int ProductId;
        public int Order;
        public bool Permanent;
        public bool IsHide;
        public ShopTabType TabType;
        public List<int> Events;
        public DateTime StartTime;
        public DateTime EndTime;
        public bool IsRenew;
        public string Description;
    }

    [Serializable]
    public class PeriodicShopItem {
        public int Id;
        public DateTime StartTime;
        public DateTime EndTime;
        public bool IsRenew;
    }
		
    [Serializable]
    public class ShopListResponseModel : DefaultResponseModel {
        public List<ShopListItem> List;
        public List<ShopHistoryItem> Histories;
    }

    [Serializable]
    public class SingleServerModel : DefaultResponseModel {
        public string ServerUrl;
    }
}
