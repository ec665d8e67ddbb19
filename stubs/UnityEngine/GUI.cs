// Stand-in for the Unity engine: immediate-mode GUI as a text screen. Each OnGUI pass records what
// it draws for the host to print; skin, styles, font and colour are kept and draw nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		public static Color color;
		public static GUISkin skin;
		internal static List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
		static List<KeyValuePair<string, Rect>> drawing = new List<KeyValuePair<string, Rect>>();
		internal static Vector3? click;

		internal static void Reset() {
			color = new Color(1, 1, 1, 1);
			skin = new GUISkin();
			drawn.Clear();
			click = null;
		}
		internal static void Begin() { drawing = new List<KeyValuePair<string, Rect>>(); }
		internal static void End() {
			drawn = drawing;
			click = null;
		}

		static void Draw(Rect position, string text) { drawing.Add(new KeyValuePair<string, Rect>(text, position)); }

		/// <summary>True in the pass where the host's click falls inside it; one button takes a click.</summary>
		static bool Clicked(Rect position, string text) {
			Draw(position, "[" + text + "]");
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Clicked(position, text); }
		public static bool Button(Rect position, Texture2D image, GUIStyle style) { return Clicked(position, image.name); }
		public static void Label(Rect position, string text) { Draw(position, text); }
		public static void Box(Rect position, string text) { Draw(position, ("box " + text).Trim()); }
		public static void DrawTexture(Rect position, Texture2D image) { Draw(position, string.Format("<{0} alpha {1:F2}>", image.name, color.a)); }
	}

	public class GUISkin {
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
		public Font font;
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), focused = new GUIStyleState(), active = new GUIStyleState();
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public enum TextAnchor { MiddleCenter }
}
