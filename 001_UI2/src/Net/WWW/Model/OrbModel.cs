/*
 * Orb slot state with an open time and OrbState, the rewards from an orb, and the result of
 * unlocking a slot.
 */
using System;
using System.Collections.Generic;
using Types;

namespace Net.WWW.Model {
    [Serializable]
    public class OrbInfoModel {
        public int SlotIndex;
        public int OrbId;
        public DateTime OpenTime;
        public OrbState State;
    }

		public class OrbRewardInfoModel : DefaultResponseModel {
			public List<MonsterCapsuleModel> RewardList;
        /// <summary>
        /// Amounts returned next to the capsule list.
        /// </summary>
        public int Gem;
        public int Gold;
        public int Elixir;
    }

    [Serializable]
    public class OrbUnlockResultModel : DefaultResponseModel {
        public int SlotIndex;
        public DateTime OpenTime;
    }
}
