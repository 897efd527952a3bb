/*
 * Player data shapes: a numeric block, profile settings, achievement counters and the VIP expiry.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class NumericPlayerInfoModel {
        public int Level;
        public int Exp;
        public int Gold;
        public int Elixir;
        public int Jewel;
    }
    
    [Serializable]
    public class PlayerInfoModel {         
        public string Nickname;
        public int UsingDeck;
        public int SummonerId;
        public int Timezone;
        public string Country;
        public NumericPlayerInfoModel NumericPlayerInfo;
    }

    [Serializable]
    public class AchievementModel {
        public int numLevel;
        public int numElo;
        public int numMystic;
        public int numLeague;
    }

    [Serializable]
    public class DynamicInfoModel {
        public DateTime vipExpire;
    }
}
