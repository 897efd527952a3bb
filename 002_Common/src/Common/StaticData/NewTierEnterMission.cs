/*
 * Serializable data for entry missions: one list pairs a ConsumeGrade with a reward for tier
 * leagues, and another pairs a mystic orb level with a mission reward id.
 */
using System;
using System.Collections.Generic;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public class NewTierEnterMissionInfo
    {
        public List<TierLeageEnterMission> TierLeageEnterMissions;
        public List<MysticOrbLevelEnterMission> MysticOrbLevelEnterMissions;
    }

    [Serializable]
    public class TierLeageEnterMission
    {
        public ConsumeGrade Grade;
        public int MissionRewardId;
    }

    [Serializable]
    public class MysticOrbLevelEnterMission
    {
        public int Level;
        public int MissionRewardId;
    }
}
