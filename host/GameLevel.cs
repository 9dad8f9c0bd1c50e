using System;
using UnityEngine;

/// <summary>
/// The game level "Scene", built as its scene and prefabs held it, with blank placeholder art.
/// </summary>
public static class GameLevel
{
	public static void Build()
	{
		PlayerCar car = BuildCar();

		GameObject way = new GameObject("Way", typeof(Way));
		Way road = way.GetComponent<Way>();
		road.coin = Prefab("Coin", 1, true, typeof(Coin));
		road.coin.GetComponent<Coin>().collisionEffect = Effect("Coin Effect");
		road.weapons = new[]
		{
			OnWay("Gun", Prefab("Gun Pickup", 2, true, typeof(PickGun))),
			OnWay("Burst", Prefab("Burst Pickup", 2, true, typeof(BurstTriggerer))),
			OnWay("Missile", Prefab("Missile Pickup", 2, true, typeof(PickLauncher)))
		};
		road.traps = new[] { OnWay("Converse", Prefab("Converse Trap", 2, true, typeof(ConverseTrap))) };

		CarGenerator generator = new GameObject("Car Generator", typeof(CarGenerator)).GetComponent<CarGenerator>();
		GameObject ink = EnemyCar("Ink Car", typeof(InkEnemy), true);
		ink.GetComponent<InkEnemy>().inkBallPref = Prefab("Ink Ball", 1, true, typeof(InkBall));
		generator.cars = new[]
		{
			Traffic(EnemyCar("Car", typeof(CommonEnemy), true)),
			Traffic(EnemyCar("Block Car", typeof(BlockEnemy), true)),
			Traffic(EnemyCar("Freak Car", typeof(FreakEnemy), false)),
			Traffic(ink),
			Traffic(BuildSurround())
		};
		generator.cars[4].generateDuringBoss = false;
		generator.helicopters = new[] { Helicopter(typeof(Bullet)), Helicopter(typeof(SwayBullet)) };
		generator.heliInterval = 30;

		GameObject gameOver = new GameObject("Game Over", typeof(GameOverMenu));
		gameOver.GetComponent<GameOverMenu>().enabled = false;
		GameObject background = new GameObject("Background", typeof(GUITexture), typeof(SpringBackground));
		background.GetComponent<GUITexture>().texture = MenuLevel.Blank("background");
		Reset reset = new GameObject("Reset", typeof(Reset)).GetComponent<Reset>();
		reset.car = car;
		reset.menu = gameOver.GetComponent<GameOverMenu>();
		reset.background = background.GetComponent<GUITexture>();
		reset.figures = new Texture2D[10];
		for (int i = 0; i < 10; i++)
		{
			reset.figures[i] = MenuLevel.Blank(i.ToString());
		}
		reset.carIcon = MenuLevel.Blank("car");
		reset.energyIcon = MenuLevel.Blank("energy");
		reset.distanceFigures = MenuLevel.Blank("distance figures");
		reset.distanceBackground = MenuLevel.Blank("distance background");
		reset.distancePanel = MenuLevel.Blank("distance panel");
		reset.distanceColor = MenuLevel.Blank("distance color");

		new GameObject("Screen Ink", typeof(ScreenInk));
		new GameObject("Achieve Checker", typeof(AchieveChecker));
	}

	static PlayerCar BuildCar()
	{
		GameObject go = new GameObject("Player", typeof(Rigidbody), typeof(Collider), typeof(PlayerCar));
		go.GetComponent<Collider>().size = new Vector3(2, 2, 4);
		PlayerCar car = go.GetComponent<PlayerCar>();
		car.explosion = Effect("Explosion");

		car.machineGun = Child(go, "Machine Gun", typeof(MachineGun));
		MachineGun gun = car.machineGun.GetComponent<MachineGun>();
		gun.bullet = Engine.Prefab("Gun Bullet", typeof(Rigidbody), typeof(Bullet));
		gun.bullet.GetComponent<Bullet>().speed = 60;
		gun.gunFire = Child(car.machineGun, "Gun Fire");

		car.launcher = Child(go, "Missile Launcher", typeof(MissileLauncher));
		Missile missile = Engine.Prefab("Missile", typeof(Missile)).GetComponent<Missile>();
		missile.explosion = Effect("Missile Explosion");
		missile.flightTime = 5;
		missile.damage = 2;
		missile.speed = 20;
		car.launcher.GetComponent<MissileLauncher>().bullet = missile.gameObject;

		car.energyRing = Child(go, "Energy Ring");
		car.fire = new[] { Child(go, "Fire"), Child(go, "Fire") };
		foreach (GameObject child in new[] { car.machineGun, car.launcher, car.energyRing, car.fire[0], car.fire[1] })
		{
			child.SetActive(false);
		}
		return car;
	}

	static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject child = new GameObject(name, types);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Prefab(string name, float size, bool trigger, params Type[] types)
	{
		GameObject go = Engine.Prefab(name, types);
		Collider collider = go.AddComponent<Collider>();
		collider.size = new Vector3(size, size, size);
		collider.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// A particle effect that removes itself, as every effect does.
	/// </summary>
	static GameObject Effect(string name)
	{
		return Engine.Prefab(name, typeof(ParticleSystem), typeof(ParticleDelayDestroy));
	}

	static ObjectOnWay OnWay(string key, GameObject prefab)
	{
		return new ObjectOnWay { key = key, prefab = prefab };
	}

	static CarGenerator.Enemy Traffic(GameObject prefab)
	{
		return new CarGenerator.Enemy { prefab = prefab };
	}

	static GameObject EnemyCar(string name, Type type, bool selfExplosion)
	{
		GameObject go = Engine.Prefab(name, typeof(Rigidbody), typeof(Collider), type, typeof(DangerousObject));
		go.GetComponent<Collider>().size = new Vector3(2, 2, 4);
		DangerousObject dangerous = go.GetComponent<DangerousObject>();
		dangerous.explosion = Effect("Explosion");
		dangerous.selfExplosion = selfExplosion;
		return go;
	}

	/// <summary>
	/// Two cars, one each side of the road, that close in on the player together.
	/// </summary>
	static GameObject BuildSurround()
	{
		GameObject group = Engine.Prefab("Surround", typeof(SurroundEnemies));
		SurroundEnemies surround = group.GetComponent<SurroundEnemies>();
		surround.enemies = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject side = EnemyCar("Surround Car", typeof(DummyEnemy), false);
			side.transform.parent = group.transform;
			side.transform.localPosition = new Vector3(i == 0 ? -5 : 5, 0, 0);
			surround.enemies[i] = side.transform;
		}
		return group;
	}

	static GameObject Helicopter(Type bulletType)
	{
		GameObject go = Engine.Prefab("Helicopter", typeof(Rigidbody), typeof(Helicopter), typeof(DangerousObject));
		go.GetComponent<DangerousObject>().explosion = Effect("Explosion");
		GameObject bullet = Prefab(bulletType.Name, 1, true, typeof(Rigidbody), bulletType);
		Bullet shot = bullet.GetComponent<Bullet>();
		shot.sendDamage = true;
		shot.speed = 15;
		shot.lifeTime = 4;
		go.GetComponent<Helicopter>().bullet = bullet;
		return go;
	}
}
