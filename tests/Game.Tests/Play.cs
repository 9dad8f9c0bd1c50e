using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as its start program runs it, with PlayerPrefs in memory unless a file is named.
/// </summary>
public class Play
{
	readonly Host host = new Host();

	public Play(string prefsFile = null, bool leaderboardDebug = false)
	{
		host.Start(prefsFile, leaderboardDebug);
		UnityEngine.Random.seed = 1;
		ShopAgent.Instance.Paid = false;
	}

	/// <summary>
	/// Carries out the commands as typed and returns what they printed.
	/// </summary>
	public string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands)
		{
			host.Execute(command, output);
		}
		return output.ToString();
	}

	public void Stop()
	{
		host.Stop();
	}

	/// <summary>
	/// What the GUI drew in the last frame, a line each.
	/// </summary>
	public string Screen
	{
		get { return string.Join("\n", Engine.Drawn); }
	}

	/// <summary>
	/// The game level, loaded as Play loads it; setup runs once it is built, before its first frame.
	/// </summary>
	public static Play Game(Action setup = null)
	{
		Play play = new Play();
		Application.LoadLevel("Scene");
		Engine.Frame();
		if (setup != null)
		{
			setup();
		}
		Engine.Frame();
		return play;
	}

	/// <summary>
	/// Keeps the car alone on the road: the CarGenerator sends no traffic and no helicopter.
	/// </summary>
	public static void NoTraffic()
	{
		Find<CarGenerator>().enabled = false;
	}

	public static T Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault();
	}

	public static GameObject Place(GameObject prefab, float x, float z)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
	}

	/// <summary>
	/// One of the CarGenerator's traffic prefabs, by name.
	/// </summary>
	public static GameObject Traffic(string name)
	{
		return Find<CarGenerator>().cars.Select(c => c.prefab).First(p => p.name == name);
	}
}
