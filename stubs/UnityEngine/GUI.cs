// A stand-in for the Unity engine's immediate-mode GUI. Nothing is drawn: each frame keeps a list of
// what was drawn (labels, buttons, boxes, textures by name, in order) for the start program to
// print. A button returns true once when the start program clicks its caption; a text field takes
// text typed into it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		MiddleCenter
	}

	public class GUIStyle
	{
		public TextAnchor alignment;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			alignment = other.alignment;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
	}

	public class GUIContent
	{
		public Texture image;

		public GUIContent(Texture image)
		{
			this.image = image;
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static List<string> drawn = new List<string>();
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;
		static string click;
		static int field, typedField = -1;
		static string typed;

		public static Color color { get; set; }

		/// <summary>
		/// Setting none brings back the default skin, as in Unity.
		/// </summary>
		public static GUISkin skin
		{
			get { return current; }
			set { current = value ? value : defaultSkin; }
		}

		/// <summary>
		/// The next frame's button with this caption returns true.
		/// </summary>
		public static void Click(string caption)
		{
			click = caption;
		}

		/// <summary>
		/// The next frame's text field number n (from 0) takes this text.
		/// </summary>
		public static void Type(int n, string text)
		{
			typedField = n;
			typed = text;
		}

		internal static void Clear()
		{
			click = null;
			typedField = -1;
			current = defaultSkin;
		}

		internal static void BeginFrame()
		{
			drawn = new List<string>();
			field = 0;
		}

		internal static List<string> EndFrame()
		{
			click = null;
			typedField = -1;
			return drawn;
		}

		internal static void Record(string line)
		{
			drawn.Add(line);
		}

		internal static string NameOf(Texture texture)
		{
			if (!texture)
			{
				return "(none)";
			}
			return string.IsNullOrEmpty(texture.name) ? texture.width + "x" + texture.height : texture.name;
		}

		internal static bool Button(string caption)
		{
			Record("button: " + caption);
			if (click != null && click == caption)
			{
				click = null;
				return true;
			}
			return false;
		}

		internal static string TextField(string text)
		{
			if (field++ == typedField)
			{
				text = typed;
				typedField = -1;
			}
			Record("field " + (field - 1) + ": " + text);
			return text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				Record("window: " + text);
			}
			func(id);
			return clientRect;
		}

		public static void Box(Rect position, string text)
		{
			Record("box: " + text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("box: " + text);
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
			Record("box image: " + NameOf(image));
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture: " + NameOf(image));
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("texture: " + NameOf(image) + " coords " + texCoords);
		}
	}

	/// <summary>
	/// Layout groups and spaces place nothing here; what they hold is recorded in order.
	/// </summary>
	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			GUI.Record("scroll: " + scrollPosition);
			return scrollPosition;
		}

		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("label: " + text);
		}

		public static void Label(GUIContent content, params GUILayoutOption[] options)
		{
			GUI.Record("image: " + GUI.NameOf(content.image));
		}

		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("box image: " + GUI.NameOf(image));
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Button(text);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return GUI.TextField(text);
		}
	}
}
