/*
 * Level and Elo pairs held in a list container; no key lookup is defined for them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Types;

namespace Common.StaticData.MysticOrbLevelTable
{
    [Serializable]
    public class EloInfoData
    {
        public Int32 Level;
        public Int32 Elo;
    }

    [Serializable]
    public class EloInfo
    {
        public List<EloInfoData> items;
    }
}
