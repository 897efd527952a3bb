/*
 * Serializable list of TierInfoData rows, each pairing a level with additional summoner HP.
 */
using System;
using System.Collections.Generic;

namespace Common.StaticData.MysticOrbLevelTable
{
    [Serializable]
    public class TierInfoData
    {
        public int Level;
        public int AdditionalSummonerHp;
    }

    [Serializable]
    public class TierAdditionalInfo
    {
        public List<TierInfoData> items;
    }
}
