using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

namespace Com.Google.Android.Gms.Games.Stats
{
	// Result of loading player statistics.
	public interface Stats_LoadPlayerStatsResult : Result
	{
		// Get the player stats.
		PlayerStats getPlayerStats();
	}
}
