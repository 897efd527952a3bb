/*
 * Serializable match data: arena token, host, both players and the account that takes the first
 * turn; SimplePlayerInfo.Create copies a MatchPlayer into the lighter player record.
 */
using Common.Types;
using Net.WWW.Model;
using UnityEngine;

namespace DynamicInfo
{
	[System.Serializable]
	public class MatchInfo
	{
		public MatchInfo() { }

		public string ArenaToken { get; set; }
		public string Host { get; set; }

		public SimplePlayerInfo Player1 { get; set; }
		public SimplePlayerInfo Player2 { get; set; }

		public long FirstTurnOidAccount { get; set; }
	}

	[System.Serializable]
	public class SimplePlayerInfo
	{
		public SimplePlayerInfo() { }

		public static SimplePlayerInfo Create(MatchPlayer p)
		{
			// pid becomes oidAccount and country becomes countryCode.
			return new SimplePlayerInfo() { oidAccount = p.pid, elo = p.elo, nickname = p.nickname, summonerId = p.summonerId, countryCode = p.country };
		}
		public long oidAccount { get; set; }
		public string nickname { get; set; }
		public int elo { get; set; }
		public int summonerId { get; set; }
		public string countryCode { get; set; }
	}
}
