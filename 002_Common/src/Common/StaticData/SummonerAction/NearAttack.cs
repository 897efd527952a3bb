/*
 * Summoner action that adds StartTime and WaitTime floats to the shared summoner action fields.
 */
using System;

using MessagePack;

namespace Common.StaticData.SummonerAction
{
    [Serializable]
    [System.Xml.Serialization.XmlType("NearAttack")]
    public class NearAttack : SummonerActionInfo
    {
        public float StartTime;
        public float WaitTime;
    }
}
