/*
 * Checks that achievements are stored in PlayerPrefs under their IDs once a run, or a stored total
 * plus the run, reaches the amount, and that a reached one is shown in a box for about three
 * seconds.
 */
using UnityEngine;
using Xunit;

public class AchievementTests
{
	[Fact]
	public void ADistanceAchievementIsReachedAtTheShownDistanceStoredAndShown()
	{
		Play play = Play.Game(Play.NoTraffic);
		// 9.9 × 50 stays short of distance_10, and 10 × 50 below reaches it.
		Reset.length = 9.9f * 50;
		play.Run("wait 0.02");
		Assert.False(PlayerPrefs.HasKey("distance_10"));

		Reset.length = 10 * 50;
		play.Run("wait 0.02");
		Assert.True(PlayerPrefs.HasKey("distance_10"));
		Assert.Contains("box: Achievement: First Drive", play.Screen);
		play.Run("wait 3.1");
		Assert.DoesNotContain("Achievement", play.Screen);
	}

	[Fact]
	public void CoinAndTotalAchievementsAreReachedInARun()
	{
		Play play = Play.Game(() =>
		{
			Play.NoTraffic();
			// Both totals start one short of 200 and 300, so the run's coin and drive push them
			// over while the run itself stays under distance_10.
			PlayerPrefs.SetInt("TotalLength", 199);
			PlayerPrefs.SetInt("TotalMoney", 299);
		});
		Coin.Collect = 19;
		Play.Place(Play.Find<Way>().coin, 0, 0);
		play.Run("axis Vertical -1", "wait 3");
		Assert.True(PlayerPrefs.HasKey("coin_20"));
		Assert.True(PlayerPrefs.HasKey("total_coin_300"));
		Assert.True(PlayerPrefs.HasKey("total_distance_200"));
		Assert.False(PlayerPrefs.HasKey("distance_10"));
	}
}
