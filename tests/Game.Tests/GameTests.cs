/*
 * Runs whole game sessions in the level: steering and speed, the scrolling road and distance
 * count, coins and energy, crashes and lives, the game-over menu and the opening curtain. Most
 * tests turn traffic off, so only the objects they place meet the player car.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void DrivingScrollsTheRoadCountsTheDistanceAndLoopsPast1500()
	{
		Play play = Play.Game(() =>
		{
			Play.NoTraffic();
			// A stored TotalLength of 7 shows that the run's length is added to the total rather
			// than replacing it.
			PlayerPrefs.SetInt("TotalLength", 7);
		});
		Way way = Play.Find<Way>();
		// Half throttle settles at speed 20, and full throttle at 40, within the waits given.
		play.Run("axis Vertical -0.5", "wait 2");
		Assert.Equal(20f, PlayerCar.Instance.PresentSpeed);
		play.Run("axis Vertical -1", "wait 3");
		Assert.Equal(40f, PlayerCar.Instance.PresentSpeed);
		Assert.True(way.transform.position.z < -100);
		// The road moves back exactly as far as Reset.length counts, to within a whole unit.
		Assert.Equal(-way.transform.position.z, Reset.length, 0);
		Assert.Contains("box image: 3", play.Screen);

		play.Run("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
		Assert.Equal(-10f, PlayerCar.Instance.transform.position.x, 1);

		// After 35 more seconds the road has looped back, seen as z above -300 and new coins far
		// ahead.
		play.Run("wait 35");
		Assert.True(way.transform.position.z > -300);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(Coin)), c => ((Coin)c).transform.position.z > 100);
		Assert.Equal(7 + Reset.Length, PlayerPrefs.GetInt("TotalLength", 0));

		play.Run("key Escape", "wait 0.1");
		Assert.True(Play.Find<StartMenu>());
	}

	[Fact]
	public void TiltDrivesOnAPhone()
	{
		Play play = Play.Game(Play.NoTraffic);
		// With the Android platform set, the tilt alone gives speed 20 and moves the car left of x
		// -5.
		play.Run("platform Android", "tilt 0.5 -0.25 0", "wait 3");
		Assert.Equal(20f, PlayerCar.Instance.PresentSpeed, 3);
		Assert.True(PlayerCar.Instance.transform.position.x < -5);
	}

	[Fact]
	public void ACoinAddsEnergyToTheRunAndTheTotal()
	{
		Play play = Play.Game(Play.NoTraffic);
		Play.Place(Play.Find<Way>().coin, 0, 0);
		play.Run("wait 0.04");
		Assert.Equal(1, Coin.Collect);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalMoney", 0));
		Assert.Contains("Coin Effect(Clone)", play.Run("objects"));
		Assert.Contains("box image: energy\nbox image: 1", play.Screen);
	}

	[Fact]
	public void ACrashCostsALifeTheCarComesBackAndTheLastLifeEndsTheRun()
	{
		Play play = Play.Game(Play.NoTraffic);
		PlayerPrefs.SetInt("MaxDistance", 999);
		// Four coins in the run show up as the Game Over energy and as MaxMoney, while MaxDistance
		// keeps 999 because 0 km does not beat it.
		Coin.Collect = 4;
		Play.Place(Play.Traffic("Car"), 0, 3);
		play.Run("wait 0.04");
		Assert.Equal(2, PlayerCar.Instance.Hp);
		Assert.False(PlayerCar.Instance.gameObject.active);
		Assert.Contains("Explosion(Clone)", play.Run("objects"));
		play.Run("wait 3");
		Assert.True(PlayerCar.Instance.gameObject.active);
		Assert.Equal(0f, PlayerCar.Instance.transform.position.y);

		// Two more hits of one damage take the remaining lives; each wait covers the three-second
		// comeback.
		for (int i = 0; i < 2; i++)
		{
			PlayerCar.Instance.SendMessage("GetDamage", 1);
			play.Run("wait 3.1");
		}
		Assert.False(PlayerCar.Instance);
		Assert.Contains("window: Game Over\nlabel: Distance: 0 km\nlabel: Energy: 4\nbutton: Retry\nbutton: Menu", play.Screen);
		Assert.Equal(999, PlayerPrefs.GetInt("MaxDistance", 0));
		Assert.Equal(4, PlayerPrefs.GetInt("MaxMoney", 0));
	}

	[Fact]
	public void BoughtLivesAddToTheThree()
	{
		Play play = Play.Game(() => PlayerPrefs.SetInt("life", 2));
		// Two bought lives on top of the base three give 5.
		Assert.Equal(5, PlayerCar.Instance.Hp);
	}

	[Fact]
	public void GameOverRetriesOrGoesBackToTheMenu()
	{
		Play play = Play.Game(Play.NoTraffic);
		UnityEngine.Object.Destroy(PlayerCar.Instance.gameObject);
		play.Run("wait 0.1", "click Retry", "wait 0.1");
		Assert.True(PlayerCar.Instance);
		Assert.False(Play.Find<GameOverMenu>().enabled);

		UnityEngine.Object.Destroy(PlayerCar.Instance.gameObject);
		play.Run("wait 0.1", "click Menu", "wait 0.1");
		Assert.Contains("button: Play", play.Screen);
	}

	[Fact]
	public void TheCurtainSlidesAwayAtTheStart()
	{
		Play play = Play.Game();
		// The background starts at x -512, and after two seconds it is gone, object and all.
		Assert.Contains("guitexture: background at (-512, ", play.Screen);
		play.Run("wait 2");
		Assert.DoesNotContain("guitexture", play.Screen);
		Assert.False(GameObject.Find("Background"));
	}
}
