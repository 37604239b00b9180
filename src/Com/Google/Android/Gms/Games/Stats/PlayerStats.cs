using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// Represents a snapshot of a player's data.
	public interface PlayerStats
	{
		/// Gets the average number of minutes per session.
		float getAverageSessionLength();

		/// Gets the probability that the player will not churn based on past behavior.
		float getChurnProbability();

		/// Gets the number of days that passed since the player last logged in.
		int getDaysSinceLastPlayed ();

		/// Gets the number of distinct purchases that the player has made.
		int getNumberOfPurchases();

		/// Gets the total number of sessions the player has had.
		int getNumberOfSessions ();

		/// Gets the percentage of all players who have played fewer minutes than the player.
		float getSessionPercentile();

		/// Gets the percentage of all players who have spent less money in the game than this player.
		float getSpendPercentile();

		/// Gets the probability that the player will make a purchase.
		float getSpendProbability();

		/// Gets the probability that the player is a high spender.
		float getHighSpenderProbability();

		/// Gets the total dollar amount that the player is expected to spend in the next 28 days.
		float getTotalSpendNext28Days();
	}
}
