/*
 * Returns a pair of reward ids, Item1 and Item2, that mark a range.
 */
using System;

namespace Common.StaticData
{
    public interface RangeRewardable
    {
        Tuple<int, int> GetRewardIdRange();
    }
}
