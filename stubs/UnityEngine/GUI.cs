// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout): nothing is drawn or laid out. Each
// call adds one line to the frame's draw list (kind, [style], "text", <texture>, = value), nested
// by Begin/End; a Button, Toolbar or slider answers the host's click that names it.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Sizes are not computed: the options are taken and left unused.</summary>
	public class GUILayoutOption { }

	/// <summary>The host calls OnGUI once a frame, as its repaint pass.</summary>
	public enum EventType { Repaint }
	public class Event { public static readonly Event current = new Event(); public EventType type = EventType.Repaint; }

	public static class GUI
	{
		internal static readonly List<string> list = new List<string>();
		internal static int depthNow;
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;

		internal static void Add(string kind, string style = null, string text = null, Texture2D image = null, string value = null)
		{
			list.Add(new string(' ', depthNow * 2) + kind + (style != null ? " [" + style + "]" : "")
				+ (!string.IsNullOrEmpty(text) ? " \"" + text + "\"" : "") + (image != null ? " <" + image.name + ">" : "")
				+ (value != null ? " = " + value : ""));
		}

		/// <summary>True for the first control of the frame that the host's click names.</summary>
		internal static bool Clicked(params string[] names)
		{
			if (Engine.clicked || Engine.click.name == null || !names.Contains(Engine.click.name)) return false;
			return Engine.clicked = true;
		}

		public static void DrawTexture(Rect r, Texture2D image) => Add("DrawTexture", null, null, image, "alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture));
		public static void Box(Rect r, Texture2D image) => Add("Box", null, null, image);
		public static void Box(Rect r, string text) => Add("Box", null, text);
	}

	public static class GUILayout
	{
		static void Begin(string kind, string style = null) { GUI.Add(kind, style); GUI.depthNow++; }
		static void End(string kind) { GUI.depthNow--; GUI.Add(kind); }

		public static void BeginArea(Rect r) => Begin("Area");
		public static void BeginArea(Rect r, string text) => Begin("Area");
		public static void BeginArea(Rect r, string text, string style) => Begin("Area", style);
		public static void EndArea() => End("EndArea");
		public static void BeginHorizontal(params GUILayoutOption[] options) => Begin("Horizontal");
		public static void BeginHorizontal(string style, params GUILayoutOption[] options) => Begin("Horizontal", style);
		public static void EndHorizontal() => End("EndHorizontal");
		public static void BeginVertical(params GUILayoutOption[] options) => Begin("Vertical");
		public static void EndVertical() => End("EndVertical");
		public static void Space(float pixels) => GUI.Add("Space", null, null, null, pixels.ToString(CultureInfo.InvariantCulture));
		public static void FlexibleSpace() => GUI.Add("FlexibleSpace");

		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
		public static GUILayoutOption MinHeight(float h) => new GUILayoutOption();

		static bool Button(string text, string style, Texture2D image)
		{
			bool hit = GUI.Clicked(style, text, image?.name);
			GUI.Add("Button", style, text, image, hit ? "clicked" : null);
			return hit;
		}

		public static bool Button(string text, string style) => Button(text, style, null);
		public static bool Button(Texture2D image, params GUILayoutOption[] options) => Button(null, null, image);
		public static bool Button(Texture2D image, string style, params GUILayoutOption[] options) => Button(null, style, image);

		public static void Box(string text, string style) => GUI.Add("Box", style, text);
		public static void Box(string text, params GUILayoutOption[] options) => GUI.Add("Box", null, text);
		public static void Box(Texture2D image, string style) => GUI.Add("Box", style, null, image);
		public static void Box(Texture2D image, params GUILayoutOption[] options) => GUI.Add("Box", null, null, image);
		public static void Label(string text, string style) => GUI.Add("Label", style, text);
		public static void Label(Texture2D image) => GUI.Add("Label", null, null, image);

		/// <summary>Answers a click named "Slider" with the value given with it, kept within left and right.</summary>
		public static float HorizontalSlider(float value, float left, float right)
		{
			if (GUI.Clicked("Slider")) value = System.Math.Clamp(float.Parse(Engine.click.value ?? "0", CultureInfo.InvariantCulture), left, right);
			GUI.Add("Slider", null, null, null, value.ToString("0.00", CultureInfo.InvariantCulture));
			return value;
		}

		/// <summary>Answers a click that names an item (its texture), or the style with the index as value; an index outside the items changes nothing.</summary>
		public static int Toolbar(int selected, Texture2D[] images, string style)
		{
			var names = images.Select(i => i?.name).ToList();
			if (GUI.Clicked(names.Append(style).ToArray()))
			{
				int index = names.IndexOf(Engine.click.name);
				if (Engine.click.name == style && !int.TryParse(Engine.click.value ?? "0", out index)) index = -1;
				if (index >= 0 && index < names.Count) selected = index;
			}
			GUI.Add("Toolbar", style, string.Join(" | ", names), null, selected.ToString());
			return selected;
		}
	}
}
