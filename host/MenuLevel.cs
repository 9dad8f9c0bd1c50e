using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Level 0, the start menu, built as its scene held it.
/// </summary>
public static class MenuLevel
{
	public static void Build(bool leaderboardDebug)
	{
		GameObject go = new GameObject("Menu", typeof(StartMenu), typeof(Leaderboard));
		StartMenu menu = go.GetComponent<StartMenu>();
		menu.title = Blank("title");
		menu.finished = Blank("finished");
		menu.unfinished = Blank("unfinished");
		menu.achievements = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Achievements.xml")));
		menu.shopItems = new[]
		{
			new ShopItem { name = "Extra Life", key = "life", price = 50 },
			new ShopItem { name = "Missile Launcher", key = "Missile", price = 100 }
		};
		menu.IAPItems = new[] { new IAPItem { id = "energy_pack", energy = 100 } };
		menu.leaderboard = go.GetComponent<Leaderboard>();
		menu.leaderboard.debug = leaderboardDebug;
	}

	/// <summary>
	/// A blank placeholder for art the scene held.
	/// </summary>
	public static Texture2D Blank(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
}
