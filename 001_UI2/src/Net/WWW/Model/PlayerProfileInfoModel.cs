/*
 * Response with a player's profile, including a deck summary of monster ids, slot mapping and
 * per-monster levels.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model {         
	[Serializable]
    public class PlayerProfileModel : DefaultResponseModel {
        public string Nickname;
        public string Country;
        public int SummonerId;
        public int ArenaPoint;
        public int AccountLevel;
        public int BestElo;
        public ProfileDeckInfo CurrentDeck;
    }

    [Serializable]
    public class ProfileDeckInfo{
        public List<int> MonsterIds;
        public Dictionary<int, int> SlotData;
        public Dictionary<int, int> LevelData;

        /// <summary>
        /// Like DeckInfo.SummonerId, this reads slot key 1 and throws KeyNotFoundException when
        /// that key is missing.
        /// </summary>
        public int SummonerId => SlotData[1];
    }
		
}
