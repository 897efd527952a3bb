using System;
using System.Collections.Generic;
using System.Linq;
using Common.Types;

namespace Common.StaticData
{
    [Serializable]
    public class LevelUpInfoList
    {
        public List<LevelUpInfo> items;

        /// <summary>
        /// Null when the grade has no such level.
        /// </summary>
        public LevelUpInfo Retrieve(MonsterGrade grade, int level)
        {
            return items.Find(x => x.Grade == grade && x.Level == level);
        }

        /// <summary>
        /// The last level holds no level-up row, so it is one above the highest row's level.
        /// </summary>
        public int GetMaxLevel(MonsterGrade grade)
        {
            return items.Where(x => x.Grade == grade).Max(x => x.Level) + 1;
        }
    }
}
