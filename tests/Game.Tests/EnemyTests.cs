/*
 * Exercises the traffic: the CarGenerator spawning cars behind a slow player and ahead of a fast
 * one, at every level up to 30 and under boss mode. It also covers the moves of each special car
 * type and Enemy.ResetPosition shifting the enemies. Count tallies spawned objects by the
 * "(Clone)" suffix that instantiation adds to a prefab's name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static int Count(string name)
	{
		return Engine.SceneObjects().Count(go => go.name == name + "(Clone)");
	}

	[Fact]
	public void TrafficComesAheadAsTheCarDrivesAndBehindASlowCar()
	{
		Play play = Play.Game();
		play.Run("wait 3.1");
		// Without throttle the car stays slow, and the one car made in the first three seconds
		// lies 45 to 50 behind.
		GameObject behind = Engine.SceneObjects().Single(go => go.name == "Car(Clone)");
		Assert.InRange(behind.transform.position.z, -50f, -45f);

		// Removing the first car means Single below finds only the car spawned while driving at
		// full throttle.
		UnityEngine.Object.Destroy(behind);
		PlayerCar.Instance.transform.position = new Vector3(-10, 0, 0);
		play.Run("axis Vertical -1", "wait 6");
		GameObject ahead = Engine.SceneObjects().Single(go => go.name == "Car(Clone)");
		Assert.True(ahead.transform.position.z > 0);
	}

	[Fact]
	public void AtLevel30TheGeneratorStillMakesCars()
	{
		CarGenerator generator = null;
		Play play = Play.Game(() => (generator = Play.Find<CarGenerator>()).testMode = true);
		// Raises Reset.length by 250 each frame to walk the game through levels 1 to 30 before
		// asking for one more car.
		for (int level = 1; level <= 30; level++)
		{
			Reset.length = level * 250;
			play.Run("wait 0.02");
		}
		int before = Engine.SceneObjects().Count();
		generator.RandomEnemy(new Vector3(0, 0, 100));
		Assert.True(Engine.SceneObjects().Count() > before);
	}

	[Fact]
	public void AtTheHighestDensityABossLeavesOnlyTheCarsAllowedDuringIt()
	{
		CarGenerator generator = null;
		Play.Game(() => (generator = Play.Find<CarGenerator>()).highLevel = true);
		// Index 0 is the only entry left allowed during a boss, and it must be the plain Car,
		// since all ten spawns are counted as Car clones.
		for (int i = 1; i < generator.cars.Length; i++)
		{
			generator.cars[i].generateDuringBoss = false;
		}
		PlayerCar.Instance.SpecialMode = true;
		for (int i = 0; i < 10; i++)
		{
			generator.RandomEnemy(new Vector3(0, 0, 100 + 20 * i));
		}
		Assert.Equal(10, Count("Car"));
	}

	[Fact]
	public void ABlockCarDriftsIntoThePlayersLane()
	{
		Play play = Play.Game(Play.NoTraffic);
		GameObject block = Play.Place(Play.Traffic("Block Car"), 5, 30);
		play.Run("wait 0.5");
		// Placed at x 5, the block car is at about x 2.5 after half a second.
		Assert.Equal(2.5f, block.transform.position.x, 1);
	}

	[Fact]
	public void AFreakCarSwervesAndTurnsBackWhenItHitsACarThatExplodes()
	{
		Play play = Play.Game(Play.NoTraffic);
		GameObject freak = Play.Place(Play.Traffic("Freak Car"), 5, 30);
		play.Run("wait 0.4");
		Assert.Equal(3f, freak.transform.position.x, 1);

		// Placing a plain car at the freak car's position makes them collide: the plain car
		// explodes, and the freak car heads back toward x 5.
		Play.Place(Play.Traffic("Car"), freak.transform.position.x, freak.transform.position.z);
		play.Run("wait 0.4");
		Assert.InRange(freak.transform.position.x, 4.5f, 5f);
		Assert.Equal(0, Count("Car"));
		Assert.Equal(1, Count("Explosion"));
	}

	[Fact]
	public void AnInkCarThrowsInkBallsThatSplashTheScreen()
	{
		Play play = Play.Game(Play.NoTraffic);
		Play.Place(Play.Traffic("Ink Car"), 0, 10);
		play.Run("wait 0.02");
		// Three ink balls appear at once; after 1.5 s one is gone, and a 256x256 texture is on
		// screen.
		Assert.Equal(3, Count("Ink Ball"));
		play.Run("wait 1.5");
		Assert.Equal(2, Count("Ink Ball"));
		Assert.Contains("texture: 256x256", play.Screen);
	}

	[Fact]
	public void SurroundingCarsCloseInAndSqueezeTheCar()
	{
		Play play = Play.Game(Play.NoTraffic);
		GameObject group = Play.Place(Play.Traffic("Surround"), 3, 30);
		play.Run("axis Vertical -1", "wait 3");
		Transform[] sides = group.GetComponent<SurroundEnemies>().enemies;
		Assert.Equal(new[] { -5f, 5f }, sides.Select(s => s.position.x));
		Assert.All(sides, s => Assert.InRange(s.position.z, -1.5f, 1.5f));

		play.Run("wait 3");
		Assert.True(sides[1].position.x < 3f);
		Assert.Equal(2, PlayerCar.Instance.Hp);
	}

	[Fact]
	public void ResetPositionMovesEveryEnemyBackKeepingItsDistanceToThePlayer()
	{
		Play play = Play.Game(Play.NoTraffic);
		GameObject car = Play.Place(Play.Traffic("Car"), 2, 12);
		play.Run("wait 0.02");
		float z = car.transform.position.z;
		Enemy.ResetPosition();
		// ResetPosition moves the car back by 235 along z, wherever it stood.
		Assert.Equal(-235f + z, car.transform.position.z, 2);
	}
}
