/*
 * Monster capsule records of id, level and count, a list wrapper, and the level-up response with
 * updated counts and player numbers.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model {
    [Serializable]
    public class MonsterCapsuleModel {
        public int Id;
        public int Level;
        public int Count;
    }

    [Serializable]
    public class MonsterCapsuleListModel {
        // deprecated, move to LoginInfoModel
        public List<MonsterCapsuleModel> MonsterList;
    }

    [Serializable]
    public class MonsterLevelUpResult : DefaultResponseModel {
        public int MonsterId;
        public int MonsterCount;
        public int MonsterLevel;
        /// <summary>
        /// Reports whether a level was gained, separately from the resulting MonsterLevel.
        /// </summary>
        public bool IsLevelUp;
			   
        public NumericPlayerInfoModel NumericPlayerInfo;
    }
}
