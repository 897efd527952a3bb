/*
 * Static data entry keyed by Level that links each level to a mission reward id.
 */
using System;
using Common.Types;
using System.Xml.Serialization;

namespace Common.StaticData.Mission
{
    [Serializable]
    public class MakeCubeRewardInfo : IStaticData<Int32>
    {
        public Int32 Level;
        public Int32 MissionRewardId;

        public Int32 Key { get { return Level; } }
    }
}
