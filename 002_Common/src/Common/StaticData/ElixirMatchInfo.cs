/*
 * Elixir cost, name and winner reward scale of an arena match type. It is keyed by MatchType, so
 * each type has one entry.
 */
using System;
using Common.Locale;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public class ElixirMatchInfo : IStaticData<ArenaMatchType>
    {
        public ArenaMatchType MatchType;
        public LocaleType Name;
        public int ElixirCost;
        public int WininnerRewardScale;

        public ArenaMatchType Key { get { return MatchType; } }
    }
}
