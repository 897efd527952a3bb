using System;
using Common.Types;

namespace Common.StaticData
{
    /// <summary>
    /// The cards a cube of ConsumeGrade holds at an arena level. The rows carry no id of their
    /// own; OrbStaticInfo numbers them.
    /// </summary>
    [Serializable]
    public class OrbInfo : IntegerKeyData
    {
        public int Arena;
        public ConsumeGrade ConsumeGrade;
        public int TotalNumCard;
        public int RareCount;
        public int EpicCount;
        public int LegendaryCount;
    }
}
