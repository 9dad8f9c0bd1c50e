/*
 * Checks the pickups on the road: the machine gun and missile launcher, which destroy enemies and
 * pay their money; the missile pickup appearing only once bought; the steering-reversing trap; the
 * speed burst; and the ink splash set off by a key. Pickup finds a weapon or trap prefab by key
 * and places it at x 0, z 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	static GameObject Pickup(string key)
	{
		return Play.Place(Play.Find<Way>().weapons.Concat(Play.Find<Way>().traps).First(w => w.key == key).prefab, 0, 0);
	}

	[Fact]
	public void TheMachineGunKillsEnemiesInRangeAddsTheirMoneyAndGoesAfter20Seconds()
	{
		Play play = Play.Game(Play.NoTraffic);
		Pickup("Gun");
		Play.Place(Play.Traffic("Surround"), 0, 8);
		play.Run("wait 0.04");
		Assert.True(PlayerCar.Instance.machineGun.active);
		play.Run("wait 5");
		Assert.Empty(Enemy.Enemies);
		// The destroyed surround group is worth four coins in all.
		Assert.Equal(4, Coin.Collect);
		play.Run("wait 15");
		Assert.False(PlayerCar.Instance.machineGun.active);
	}

	[Fact]
	public void TheMissileLauncherReplacesTheGunAndItsMissilesKill()
	{
		Play play = Play.Game(Play.NoTraffic);
		Pickup("Gun");
		play.Run("wait 0.04");
		Pickup("Missile");
		Play.Place(Play.Traffic("Surround"), 0, 10);
		play.Run("wait 0.04");
		Assert.False(PlayerCar.Instance.machineGun.active);
		Assert.True(PlayerCar.Instance.launcher.active);
		play.Run("wait 0.2");
		Assert.Contains("Missile(Clone)", play.Run("objects"));
		play.Run("wait 5");
		Assert.Empty(Enemy.Enemies);
		Assert.Equal(4, Coin.Collect);
		play.Run("wait 15");
		Assert.False(PlayerCar.Instance.launcher.active);
	}

	static bool MissilePickupOnTheRoad(bool bought)
	{
		// Ten seeds give the random road ten chances to hold a launcher pickup, and a single find
		// is enough.
		for (int seed = 0; seed < 10; seed++)
		{
			Play.Game(() =>
			{
				UnityEngine.Random.seed = seed;
				if (bought)
				{
					PlayerPrefs.SetInt("Missile", 1);
				}
			});
			if (Play.Find<PickLauncher>())
			{
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void TheMissilePickupIsOnTheRoadOnlyOnceBought()
	{
		Assert.False(MissilePickupOnTheRoad(false));
		Assert.True(MissilePickupOnTheRoad(true));
	}

	[Fact]
	public void TheConverseTrapReversesTheSteeringFor10Seconds()
	{
		Play play = Play.Game(Play.NoTraffic);
		play.Run("axis Vertical -1", "wait 2");
		Pickup("Converse");
		play.Run("wait 0.04");
		Assert.True(PlayerCar.Instance.energyRing.active);
		play.Run("axis Horizontal 1", "wait 0.5");
		// While the trap lasts, steering right moves the car to x 10 instead of -10.
		Assert.Equal(10f, PlayerCar.Instance.transform.position.x, 0);

		play.Run("axis Horizontal 0", "wait 10");
		Assert.False(PlayerCar.Instance.energyRing.active);
		play.Run("axis Horizontal 1", "wait 0.5");
		// Ten seconds later the reversal is over, and the car, still at x 10, steers back to 0.
		Assert.Equal(0f, PlayerCar.Instance.transform.position.x, 0);
	}

	[Fact]
	public void ABurstGivesSpeedAndNoCrashes()
	{
		Play play = Play.Game(Play.NoTraffic);
		Pickup("Burst");
		play.Run("wait 1.5");
		Assert.True(PlayerCar.Instance.fire[0].active);
		Assert.Equal(40f, PlayerCar.Instance.PresentSpeed);
		// A car placed just ahead during the burst costs no life, so Hp stays 3.
		Play.Place(Play.Traffic("Car"), 0, 3);
		play.Run("wait 0.1");
		Assert.Equal(3, PlayerCar.Instance.Hp);
		play.Run("wait 10");
		Assert.False(PlayerCar.Instance.fire[0].active);
	}

	[Fact]
	public void Alpha2SplashesInkThatFadesAway()
	{
		Play play = Play.Game(Play.NoTraffic);
		play.Run("key Alpha2", "wait 0.5");
		// The key brings between six and 40 splashes, each drawn as a 256x256 texture line.
		Assert.InRange(play.Screen.Split('\n').Count(l => l == "texture: 256x256"), 6, 40);
		play.Run("wait 10");
		Assert.DoesNotContain("texture: 256x256", play.Screen);
	}
}
