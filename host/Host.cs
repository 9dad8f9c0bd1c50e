using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the levels on the engine stand-in and carries out one typed command a line.
/// </summary>
public class Host
{
	public const string Commands = "click <caption> | key <KeyCode> | axis <name> <value> | tilt <x> <y> <z> | platform <name> | "
		+ "mouse <x> <y> [down|up] | type <n> <text> | wait <seconds> | screen | objects";

	public void Start(string prefsFile, bool leaderboardDebug)
	{
		Engine.Start(prefsFile);
		Engine.RegisterLevel("Menu", () => MenuLevel.Build(leaderboardDebug));
		Engine.RegisterLevel("Scene", GameLevel.Build);
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	public void Stop()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// False once the game has quit.
	/// </summary>
	public bool Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		KeyCode key;
		RuntimePlatform platform;
		switch (words[0])
		{
		case "click" when rest.Length > 0:
			if (!Engine.Drawn.Contains("button: " + rest))
			{
				output.WriteLine("no button \"" + rest + "\" on screen");
				return true;
			}
			GUI.Click(rest);
			Engine.Frame();
			break;
		case "key" when words.Length == 2 && Enum.TryParse(words[1], out key):
			Input.PressKey(key);
			Engine.Frame();
			break;
		case "axis" when words.Length == 3 && !float.IsNaN(numbers[1]):
			Input.SetAxis(words[1], numbers[1]);
			break;
		case "tilt" when words.Length == 4 && !numbers.Any(float.IsNaN):
			Input.acceleration = new Vector3(numbers[0], numbers[1], numbers[2]);
			break;
		case "platform" when words.Length == 2 && Enum.TryParse(words[1], out platform):
			Application.platform = platform;
			break;
		case "mouse" when (words.Length == 3 || words.Length == 4 && (words[3] == "down" || words[3] == "up")) && !numbers.Take(2).Any(float.IsNaN):
			Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
			if (words.Length == 4)
			{
				Input.SetMouseButton(words[3] == "down");
			}
			Engine.Frame();
			break;
		case "type" when words.Length >= 2 && int.TryParse(words[1], out int field):
			GUI.Type(field, rest.Substring(words[1].Length).Trim());
			Engine.Frame();
			break;
		case "wait" when words.Length == 2 && numbers[0] >= 0:
			for (int i = 0; i < Math.Round(numbers[0] / Engine.Step) && !Engine.QuitRequested; i++)
			{
				Engine.Frame();
			}
			break;
		case "screen":
			foreach (string drawn in Engine.Drawn)
			{
				output.WriteLine(drawn);
			}
			break;
		case "objects":
			foreach (GameObject go in Engine.SceneObjects().Where(go => go.activeInHierarchy))
			{
				output.WriteLine(go.name + " " + go.transform.position);
			}
			break;
		default:
			output.WriteLine("can't take \"" + line.Trim() + "\"; commands: " + Commands);
			return true;
		}
		PlayerPrefs.Save();
		if (Engine.QuitRequested)
		{
			output.WriteLine("quit");
			return false;
		}
		return true;
	}
}
