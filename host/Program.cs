// The start program: it does the part of Unity's player that the game's scripts need and no more.
// It registers the two levels (built in code, as their scenes held them) with the engine stand-in,
// loads the menu and runs frames, taking typed commands in place of mouse and keys.
using System;
using System.Linq;

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host();
		host.Start("playerprefs.txt", args.Contains("--leaderboard-debug"));
		string line;
		while ((line = Console.ReadLine()) != null && host.Execute(line, Console.Out))
		{
		}
		host.Stop();
	}
}
