using System;
using Common.Types;

namespace Common.StaticData
{
    /// <summary>
    /// The chance of a cube grade when a cube is made at Level, and the level's cost.
    /// </summary>
    [Serializable]
    public class ConsumeElixirInfo
    {
        public int Level;
        public ConsumeGrade Grade;
        public float Probability;
        public int Gold;
        public int Elixir;
    }
}
