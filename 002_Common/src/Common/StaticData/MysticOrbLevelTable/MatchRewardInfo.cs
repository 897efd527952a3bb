/*
 * Static data entry whose only field, Level, also serves as its lookup key.
 */
using System;
using Common.Types;
using System.Xml.Serialization;

namespace Common.StaticData.MysticOrbLevelTable
{
    [Serializable]
    public class MatchRewardInfo : IStaticData<Int32>
    {
        public Int32 Level;

        public Int32 Key { get { return Level; } }
    }
}
