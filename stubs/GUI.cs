// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each pass records the labels, the textures
// (a Button's background too) and the scrollbars for the host to print, and a tap that the host gives falls on a
// Button or a scrollbar.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = new Color(0, 0, 0, 1);
		public Texture2D background;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), hover = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle(), scrollView = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle(), horizontalScrollbarThumb = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color;
		public static GUISkin skin = new GUISkin();

		// a label (its text), a texture (its name) or a scrollbar (its value) as the last pass drew it
		public class Shown
		{
			public string text;
			public Rect rect;
			public float alpha;
		}
		public static List<Shown> labels = new List<Shown>(), textures = new List<Shown>(), scrollbars = new List<Shown>();
		static List<Shown> drawnLabels, drawnTextures, drawnScrollbars;
		static Vector2 offset;
		static Stack<Vector2> views = new Stack<Vector2>();
		static Vector2? tap;

		// the host's tap, in GUI coordinates (from the top left), for the next pass
		public static void Tap(float x, float y) { tap = new Vector2(x, y); }

		internal static void clear() { labels.Clear(); textures.Clear(); scrollbars.Clear(); tap = null; skin = new GUISkin(); }
		internal static void begin()
		{
			drawnLabels = new List<Shown>();
			drawnTextures = new List<Shown>();
			drawnScrollbars = new List<Shown>();
			offset = Vector2.zero;
			views.Clear();
			color = new Color(1, 1, 1, 1);
		}
		internal static void end()
		{
			labels = drawnLabels;
			textures = drawnTextures;
			scrollbars = drawnScrollbars;
			tap = null;
		}

		static Rect moved(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
		static bool tapped(Rect r)
		{
			if (!tap.HasValue || !r.Contains(tap.Value)) return false;
			tap = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			if (image != null) drawnTextures.Add(new Shown { text = image.name, rect = moved(position), alpha = color.a });
		}
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawnLabels.Add(new Shown { text = text, rect = moved(position), alpha = color.a * style.normal.textColor.a });
		}

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			DrawTexture(position, style.normal.background);
			return tapped(moved(position));
		}

		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
		{
			Rect r = moved(position);
			float x = tap.HasValue ? tap.Value.x : 0;
			if (tapped(r)) value = Mathf.Clamp(leftValue + (x - r.x) / r.width * (rightValue - leftValue), leftValue, rightValue);
			drawnScrollbars.Add(new Shown { text = value.ToString("0.00"), rect = r, alpha = color.a });
			return value;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			views.Push(offset);
			offset += new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { offset = views.Pop(); }
	}
}
