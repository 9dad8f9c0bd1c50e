/*
 * Walks the main menu and the screens it slides over to in about a second: Play, Records with its
 * stored records, achievements and drag scrolling, the Power Up shop with its energy checks and
 * store packs, and About. Screen text is compared line by line, so the order of drawn items is
 * part of what is checked.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuSlidesToTheChosenScreenAndEscapeQuits()
	{
		Play play = new Play();
		Assert.Equal("image: title\nbutton: Play\nbutton: Records\nbutton: Power Up!\nbutton: About", play.Screen);

		play.Run("click About", "wait 0.1");
		Assert.Contains("button: Play", play.Screen);
		play.Run("wait 1");
		Assert.Contains("label: Harbor Lane Games", play.Screen);
		Assert.DoesNotContain("button: Play", play.Screen);

		// Once About has slid in, the menu's buttons are gone, and the host reports a click on a
		// missing button instead of failing.
		Assert.Equal("no button \"Play\" on screen\n", play.Run("click Play"));
		// Escape on this screen asks the application to quit, which the host prints.
		Assert.Equal("quit\n", play.Run("key Escape"));
	}

	[Fact]
	public void PlayLoadsTheGameLevel()
	{
		Play play = new Play();
		play.Run("click Play", "wait 1");
		Assert.False(Play.Find<StartMenu>());
		Assert.True(PlayerCar.Instance);
	}

	[Fact]
	public void RecordsShowTheStoredRecordsAndEveryAchievementAndScrollWhenDragged()
	{
		// A temporary file carries PlayerPrefs from one Play to the next; the file is deleted once
		// the second Play has started.
		string prefs = Path.GetTempFileName();
		Play first = new Play(prefs);
		PlayerPrefs.SetInt("MaxDistance", 12);
		PlayerPrefs.SetInt("MaxMoney", 34);
		PlayerPrefs.SetString("coin_20", string.Empty);
		first.Stop();

		Play play = new Play(prefs);
		File.Delete(prefs);
		play.Run("click Records", "wait 1");
		// Only coin_20 is a stored key, so only Spark is shown as finished.
		Assert.Contains("label: Max Distance:12 km\nlabel: Max Energy:34\nscroll: (0, 0)\n"
			+ "box image: unfinished\nlabel: First Drive\nbox image: unfinished\nlabel: Road Runner\n"
			+ "box image: unfinished\nlabel: Long Haul\nbox image: finished\nlabel: Spark\n"
			+ "box image: unfinished\nlabel: Power Plant\nbutton: Leaderboard\nbutton: Return", play.Screen);

		// Dragging down by 80 pixels scrolls by 80; moving after the release scrolls no further.
		play.Run("mouse 500 300 down", "mouse 500 380", "mouse 500 380 up", "mouse 500 500");
		Assert.Contains("scroll: (0, 80)", play.Screen);

		play.Run("click Return", "wait 1");
		Assert.Contains("button: Play", play.Screen);
	}

	[Fact]
	public void ShopBuysPowerUpsWithEnergyAndRefusesWhenShort()
	{
		Play play = new Play();
		PlayerPrefs.SetInt("TotalMoney", 120);
		play.Run("click Power Up!", "wait 1");
		Assert.Contains("label: Energy: 120\nlabel: Extra Life x0\nlabel: 50 energy\nbutton: Buy Extra Life", play.Screen);

		play.Run("click Buy Extra Life");
		Assert.Equal(70, PlayerPrefs.GetInt("TotalMoney", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("life", 0));
		// The launcher costs more than the 70 left, so nothing changes, and the refusal message
		// shows a frame later.
		play.Run("click Buy Missile Launcher");
		Assert.Equal(70, PlayerPrefs.GetInt("TotalMoney", 0));
		Assert.False(PlayerPrefs.HasKey("Missile"));
		play.Run("wait 0.02");
		Assert.Contains("label: Energy: 70\nlabel: Extra Life x1", play.Screen);
		Assert.Contains("label: Not enough energy", play.Screen);

		play.Run("click Return", "wait 1");
		Assert.Contains("button: Play", play.Screen);
	}

	[Fact]
	public void EnergyPacksComeThroughTheStoreOnlyWhenPaid()
	{
		Play play = new Play();
		play.Run("click Power Up!", "wait 1");
		Assert.Contains("label: 100 energy\nlabel: 25\nbutton: Buy 100 energy", play.Screen);

		// With ShopAgent.Instance.Paid false, which Play sets on start, the store purchase adds
		// nothing.
		play.Run("click Buy 100 energy", "wait 0.02");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalMoney", 0));
		Assert.Contains("label: Purchase not completed", play.Screen);

		ShopAgent.Instance.Paid = true;
		play.Run("click Buy 100 energy");
		Assert.Equal(100, PlayerPrefs.GetInt("TotalMoney", 0));
	}

	[Fact]
	public void AboutShowsTheCredits()
	{
		Play play = new Play();
		play.Run("click About", "wait 1");
		Assert.Equal("label: Harbor Lane Games\nlabel: Ralretro\nlabel: Mina\nlabel: Chen Rui\nbutton: Return", play.Screen);
		play.Run("click Return", "wait 1");
		Assert.Contains("button: About", play.Screen);
	}
}
