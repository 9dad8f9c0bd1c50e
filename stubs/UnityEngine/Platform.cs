// A stand-in for the Unity engine: input (held by the start program), the screen, the device,
// PlayerPrefs, logging, particles and textures, with only what the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
		Alpha2
	}

	/// <summary>
	/// The start program sets the axes, keys, tilt and mouse; a key is down for one frame.
	/// </summary>
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown;

		public static Vector3 acceleration { get; set; }

		public static Vector3 mousePosition { get; set; }

		internal static void Clear()
		{
			axes.Clear();
			keysDown.Clear();
			mouseHeld = mouseDown = false;
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseDown = false;
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = Mathf.Clamp(value, -1f, 1f);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static void SetMouseButton(bool held)
		{
			mouseDown = held && !mouseHeld;
			mouseHeld = held;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return "device-" + Environment.MachineName.ToLowerInvariant(); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	/// <summary>
	/// Kept in a file, so that records and bought power-ups last between runs, as on a device.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		static bool changed;

		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			changed = false;
			if (file != null && File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					values[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
				}
			}
		}

		/// <summary>
		/// Writes the file when anything changed since the last write.
		/// </summary>
		public static void Save()
		{
			if (file != null && changed)
			{
				File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
			}
			changed = false;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			int result;
			return values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			changed = true;
			values[key] = value;
		}
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 1f;

		public bool enableEmission = true;
	}

	public class Texture : Object
	{
		internal int width, height;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * width + x] = color;
		}

		public void Apply()
		{
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	/// <summary>
	/// A flat texture on the screen; the frame loop lists each active one among what was drawn.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;

		public Rect pixelInset;
	}
}
