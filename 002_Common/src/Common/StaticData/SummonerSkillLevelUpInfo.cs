using System;

namespace Common.StaticData
{
    /// <summary>
    /// Keyed by skill level: the elixir the level needs and the elixir put in at a time.
    /// </summary>
    [Serializable]
    public class SummonerSkillLevelUpInfo : IntegerKeyData
    {
        public int NeedElixir;
        public int PutElixir;
    }
}
