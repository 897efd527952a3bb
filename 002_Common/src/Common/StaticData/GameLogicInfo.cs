/*
 * Account level table, resource and name-length limits, and battery and exchange numbers, read as
 * one object.
 */
using System;
using System.Collections.Generic;

namespace Common.StaticData
{
    [Serializable]
    public class GameLogicInfo
    {
        [Serializable]
        public class AccountLevelTableInfo
        {
            public int Level;
            public int Exp;
        }

        [Serializable]
        public class LimitInfo
        {
            public int MaxGold;
            public int MaxElixir;
            public int MaxJewel;
            /// <summary>
            /// Name length bounds, given as a minimum and a maximum count.
            /// </summary>
            public int MinNameLength;
            public int MaxNameLength;
        }

        [Serializable]
        public class NumericInfo
        {
            public int BatteryChargeIntervalSecond;
            public int BatteryJewelCostUnitSecond;
            public int BatteryJewelCostForUnit;
            public int EmptyCubeJewelCost;
            public float GoldJewelExchange;
            public float ElixirJewelExchange;
        }

        /// <summary>
        /// Each row pairs a Level with its Exp. The list starts empty rather than null.
        /// </summary>
        public List<AccountLevelTableInfo> AccountLevelTable = new List<AccountLevelTableInfo>();
        public LimitInfo Limits;
        public NumericInfo Numerics;
    }
}
