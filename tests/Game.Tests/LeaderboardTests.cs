/*
 * Runs the leaderboard screens, the debug panel and Network calls against a local
 * LeaderboardServer, which each test reaches by pointing HttpClient's default proxy at its port.
 * Replies arrive asynchronously, so the tests step frames until Network.Requests is empty, with
 * 250 frames of 0.02 s, five seconds, as the limit.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>
/// The game reaches the leaderboard stand-in through the proxy setting, as the start sets it.
/// </summary>
public class LeaderboardTests : IDisposable
{
	readonly LeaderboardServer server = new LeaderboardServer(0);

	public LeaderboardTests()
	{
		// This is set before any request is made, since WWW builds a new HttpClient for each
		// request and that client picks up the default proxy.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
	}

	public void Dispose()
	{
		server.Dispose();
	}

	static void WaitFor(Play play, Func<bool> done)
	{
		// Stops after 250 frames without failing, so the assertion that follows is what reports a
		// reply that never came.
		for (int i = 0; i < 250 && !done(); i++)
		{
			play.Run("wait 0.02");
		}
	}

	static void WaitForReplies(Play play)
	{
		WaitFor(play, () => Network.Requests.Count == 0);
	}

	[Fact]
	public void TheBoardShowsFivePlayersAPageAndWrapsOverTenPages()
	{
		Play play = new Play();
		for (int i = 1; i <= 7; i++)
		{
			// Seven scores from 10 to 70 fill one page of five and two rows of the next.
			Play.Find<Leaderboard>().SendData(i * 10, "p" + i);
		}
		WaitForReplies(play);
		play.Run("click Records", "wait 1", "click Leaderboard");
		WaitFor(play, () => !play.Screen.Contains("button: Leaderboard"));
		Assert.Contains("label: Waiting...", play.Screen);
		WaitForReplies(play);
		Assert.Contains("label: 1\nlabel: p7\nlabel: 70km\nlabel: 2\nlabel: p6\nlabel: 60km\nlabel: 3\nlabel: p5\nlabel: 50km\n"
			+ "label: 4\nlabel: p4\nlabel: 40km\nlabel: 5\nlabel: p3\nlabel: 30km\nbutton: Prev.\nbutton: Next", play.Screen);

		play.Run("click Next");
		WaitForReplies(play);
		Assert.Contains("label: 6\nlabel: p2\nlabel: 20km\nlabel: 7\nlabel: p1\nlabel: 10km\nbutton: Prev.", play.Screen);
		// Two Prev. clicks from the second page go to an empty page before the first, and Next
		// from there returns to the first page.
		play.Run("click Prev.", "click Prev.");
		WaitForReplies(play);
		Assert.DoesNotContain("km", play.Screen);
		play.Run("click Next");
		WaitForReplies(play);
		Assert.Contains("label: 1\nlabel: p7", play.Screen);

		play.Run("click Return", "wait 1");
		Assert.Contains("button: Leaderboard", play.Screen);
	}

	[Fact]
	public void WithNoServerTheBoardIsEmpty()
	{
		// Closing the server first makes every request fail, which leaves the board with only its
		// buttons.
		server.Dispose();
		Play play = new Play();
		play.Run("click Records", "wait 1", "click Leaderboard", "wait 1");
		WaitForReplies(play);
		Assert.StartsWith("button: Prev.\nbutton: Next\nbutton: Return", play.Screen);
	}

	[Fact]
	public void TheDebugPanelSendsATypedScoreAndListsThePlayers()
	{
		Play play = new Play(leaderboardDebug: true);
		play.Run("type 0 zoe", "type 1 321", "click Send");
		WaitForReplies(play);
		play.Run("click Leaders");
		WaitForReplies(play);
		Assert.Contains("label: 1\nlabel: zoe\nlabel: 321\n", play.Screen);

		StringWriter printed = new StringWriter();
		TextWriter error = Console.Error;
		// Console.Error is swapped for a writer while the Locals reply is handled, then restored,
		// so the test can read the XML the panel prints.
		Console.SetError(printed);
		play.Run("click Locals");
		WaitForReplies(play);
		Console.SetError(error);
		// The name is stored with the device identifier after a bar.
		Assert.Contains("<name>zoe|" + SystemInfo.deviceUniqueIdentifier + "</name><score>321</score>", printed.ToString());
	}

	[Fact]
	public void NetworkCallsBackWithTheBodyOrAnEmptyStringOnAnError()
	{
		Play play = new Play();
		string got = null, posted = null, failed = null;
		Network.BeginGetHttpContent("http://board.test/lb/code/add/ann/5", r => got = r);
		WaitForReplies(play);
		WWWForm form = new WWWForm();
		form.AddField("note", "hi");
		Network.BeginPostHttpContent("http://board.test/lb/code/xml/0/5", form, r => posted = r);
		Network.BeginGetHttpContent("http://board.test/nothing", r => failed = r);
		WaitForReplies(play);
		Assert.Equal("OK", got);
		Assert.Equal("<dreamlo><leaderboard><entry><name>ann</name><score>5</score></entry></leaderboard></dreamlo>", posted);
		// A failing request calls back with an empty string, not the error text.
		Assert.Equal(string.Empty, failed);
	}
}
