/*
 * Response shapes for matchmaking. Queue registration and match results carry an arena token, a
 * game server URL and both players. The enqueue, dequeue and make-or-get results share a
 * MatchDetail that lists the matched players, the server endpoint, a timeout and the first-turn
 * player id.
 */
using System;

namespace Net.WWW.Model {
    [Serializable]
    public class RegisterQueueResult : DefaultResponseModel {
        public Types.EloMatchState MatchState;
    }

    [Serializable]
    public class MatchingResult : DefaultResponseModel {
        public Types.EloMatchState MatchState;
        public string ArenaToken;
        public string GameServerUrl;
        public DynamicInfo.SimplePlayerInfo Player1;
        public DynamicInfo.SimplePlayerInfo Player2;
        public long FirstTurnOidAccount;
    }

	[Serializable]
	public class EnqueuePlayerResult : DefaultResponseModel{
		/// <summary>
		/// Declared as a float, so fractional seconds are kept.
		/// </summary>
		public float averageWaitingSeconds;
		public Types.EloMatchType matchType;
	}

	[Serializable]
	public class DequeuePlayerResult : DefaultResponseModel {
		public Types.EloMatchStatus status;
		/// <summary>
		/// Same MatchDetail type as in MakeMatchOrGetResult, so both responses are read through one
		/// shape.
		/// </summary>
		public MatchDetail detail;
	}

	[Serializable]
	public class MakeMatchOrGetResult : DefaultResponseModel {
		public Types.EloMatchStatus status;
		public MatchDetail detail;
	}

	[Serializable]
	public class MatchPlayer {
		public long pid;
		public string nickname;
		public int elo;
		public int summonerId;
		public int cardWeight;
		public string country;
	}

	[Serializable]
	public class MatchDetail {
		public string token;
		public Types.EloMatchType matchType;
		public MatchPlayer[] players;
		public string serverEndPoint;
		public long timeout;
		public long firstTurnPid;
	}
}
