/*
 * Static data entry keyed by Level, holding three per-level match values: elixir, win gold and HP
 * elixir.
 */
using System;
using Common.Types;
using System.Xml.Serialization;

namespace Common.StaticData.MysticOrbLevelTable
{
    [Serializable]
    public class DailyRewardLimitInfo : IStaticData<Int32>
    {
        public Int32 Level;
        public Int32 MatchElixir;
        public Int32 MatchWinGold;
        public Int32 MatchHpElixir;

        public Int32 Key { get { return Level; } }
    }
}
