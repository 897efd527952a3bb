using System;
using Common.Types;

namespace Common.StaticData
{
    /// <summary>
    /// What a card of Grade needs to go up from Level.
    /// </summary>
    [Serializable]
    public class LevelUpInfo
    {
        public MonsterGrade Grade;
        public int Level;
        public int MonsterCount;
        public int Gold;
        public int Exp;
    }
}
