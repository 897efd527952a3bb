/*
 * Declares a stats API whose loadPlayerStats returns a pending result for a player-stats load. It
 * also declares that result type, which adds access to the loaded player stats on top of the
 * status it gets from Result.
 */
using Com.Google.Android.Gms.Common.Api;

using Com.Google.Android.Gms.Games;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
			Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,bool arg_bool_2);

	}

	public interface Stats_LoadPlayerStatsResult 
		: Com.Google.Android.Gms.Common.Api.Result
	{
			Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();

	}
}
