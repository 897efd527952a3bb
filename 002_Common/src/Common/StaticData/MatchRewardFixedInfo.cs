/*
 * Serializable type that declares no fields of its own.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class MatchRewardFixedInfo
    {
    }
}
