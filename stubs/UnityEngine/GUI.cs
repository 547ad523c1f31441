// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, skins, styles), recording what is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Texture : Object { public int width = 64, height = 64; }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Font : Object { }

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public static GUIContent none => new GUIContent();
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
		public float fixedWidth, fixedHeight;
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal.textColor = other.normal.textColor; normal.background = other.normal.background;
		}
		public static GUIStyle none => new GUIStyle();
		public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);
		public override string ToString() => name;
	}

	public class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = new GUIStyle("box"), button = new GUIStyle("button"), label = new GUIStyle("label"),
			window = new GUIStyle("window"), textField = new GUIStyle("textfield"), textArea = new GUIStyle("textarea"),
			toggle = new GUIStyle("toggle"), horizontalSlider = new GUIStyle("horizontalslider"), horizontalSliderThumb = new GUIStyle("horizontalsliderthumb"),
			verticalSlider = new GUIStyle("verticalslider"), verticalSliderThumb = new GUIStyle("verticalsliderthumb"),
			horizontalScrollbar = new GUIStyle("horizontalscrollbar"), verticalScrollbar = new GUIStyle("verticalscrollbar"), scrollView = new GUIStyle("scrollview");
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle(string name)
		{
			foreach (var s in new[] { box, button, label, window, textField, textArea, toggle, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb, horizontalScrollbar, verticalScrollbar, scrollView })
				if (s != null && string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase)) return s;
			foreach (var s in customStyles)
				if (s != null && string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
		// Tolerant: a style the skin lacks is made on the spot under that name.
		public GUIStyle GetStyle(string name) => FindStyle(name) ?? new GUIStyle(name);
	}

	public sealed class GUILayoutOption
	{
		internal string kind; internal object value;
		internal GUILayoutOption(string kind, object value) { this.kind = kind; this.value = value; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;
		static List<string> drawn = new List<string>();
		static readonly List<string> clicks = new List<string>();

		public static List<string> Shown = new List<string>();
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;
		public static string tooltip = "";
		public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }

		// Queues a click: the next button drawn with this caption or style name returns true once.
		public static void HostClick(string captionOrStyle)
		{
			clicks.Add(captionOrStyle);
			Input.Release();
		}

		internal static void BeginFrame() => drawn = new List<string>();
		internal static void BeforeOnGUI()
		{
			currentSkin = defaultSkin; enabled = true; changed = false;
			color = backgroundColor = contentColor = Color.white;
		}
		internal static void EndFrame() => Shown = drawn;
		internal static void Reset() { clicks.Clear(); drawn = new List<string>(); Shown = new List<string>(); BeforeOnGUI(); depth = 0; }

		internal static void Record(string text) { if (!string.IsNullOrEmpty(text)) drawn.Add(text); }
		internal static bool Click(string text, GUIStyle style)
		{
			Record(text);
			if (!enabled) return false;
			string sname = style?.name;
			int i = clicks.FindIndex(c => c == text || (sname != null && c == sname));
			if (i < 0) return false;
			clicks.RemoveAt(i);
			changed = true;
			return true;
		}
		static string T(GUIContent c) => c?.text;

		public static void Label(Rect r, string text) => Record(text);
		public static void Label(Rect r, string text, GUIStyle style) => Record(text);
		public static void Label(Rect r, GUIContent content) => Record(T(content));
		public static void Label(Rect r, GUIContent content, GUIStyle style) => Record(T(content));
		public static void Label(Rect r, Texture image) { }
		public static void Label(Rect r, Texture image, GUIStyle style) { }
		public static void Box(Rect r, string text) => Record(text);
		public static void Box(Rect r, string text, GUIStyle style) => Record(text);
		public static void Box(Rect r, GUIContent content) => Record(T(content));
		public static void Box(Rect r, GUIContent content, GUIStyle style) => Record(T(content));
		public static void DrawTexture(Rect r, Texture image) { }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend = true, float aspect = 0) { }

		public static bool Button(Rect r, string text) => Click(text, skin.button);
		public static bool Button(Rect r, string text, GUIStyle style) => Click(text, style);
		public static bool Button(Rect r, GUIContent content) => Click(T(content), skin.button);
		public static bool Button(Rect r, GUIContent content, GUIStyle style) => Click(T(content), style);
		public static bool Button(Rect r, Texture image) => Click(null, skin.button);
		public static bool Button(Rect r, Texture image, GUIStyle style) => Click(null, style);
		public static bool RepeatButton(Rect r, string text) => Click(text, skin.button);
		public static bool RepeatButton(Rect r, string text, GUIStyle style) => Click(text, style);

		// A toggle flips when the host clicks it, like a button.
		internal static bool Flip(bool value, string text, GUIStyle style) => Click(text, style) ? !value : value;
		public static bool Toggle(Rect r, bool value, string text) => Flip(value, text, skin.toggle);
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) => Flip(value, text, style);
		public static bool Toggle(Rect r, bool value, GUIContent content) => Flip(value, T(content), skin.toggle);
		public static bool Toggle(Rect r, bool value, GUIContent content, GUIStyle style) => Flip(value, T(content), style);
		public static string TextField(Rect r, string text) { Record(text); return text; }
		public static string TextField(Rect r, string text, int maxLength) { Record(text); return text; }
		public static string TextField(Rect r, string text, GUIStyle style) { Record(text); return text; }
		public static string TextArea(Rect r, string text) { Record(text); return text; }
		public static string TextArea(Rect r, string text, GUIStyle style) { Record(text); return text; }
		public static float HorizontalSlider(Rect r, float value, float left, float right) => value;
		public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) => value;
		public static float VerticalSlider(Rect r, float value, float top, float bottom) => value;
		public static float VerticalSlider(Rect r, float value, float top, float bottom, GUIStyle slider, GUIStyle thumb) => value;

		public static Rect Window(int id, Rect r, WindowFunction func, string text) { Record(text); func(id); return r; }
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) { Record(text); func(id); return r; }
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content) { Record(T(content)); func(id); return r; }
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent content, GUIStyle style) { Record(T(content)); func(id); return r; }
		public static void DragWindow() { }
		public static void DragWindow(Rect r) { }
		public static void FocusWindow(int id) { }
		public static void BringWindowToFront(int id) { }
		public static void BeginGroup(Rect r) { }
		public static void BeginGroup(Rect r, string text) => Record(text);
		public static void BeginGroup(Rect r, GUIStyle style) { }
		public static void BeginGroup(Rect r, string text, GUIStyle style) => Record(text);
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) => scroll;
		public static void EndScrollView() { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) => new GUILayoutOption("Width", w);
		public static GUILayoutOption Height(float h) => new GUILayoutOption("Height", h);
		public static GUILayoutOption MinWidth(float w) => new GUILayoutOption("MinWidth", w);
		public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption("MaxWidth", w);
		public static GUILayoutOption MinHeight(float h) => new GUILayoutOption("MinHeight", h);
		public static GUILayoutOption MaxHeight(float h) => new GUILayoutOption("MaxHeight", h);
		public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption("ExpandWidth", e);
		public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption("ExpandHeight", e);

		public static void Label(string text, params GUILayoutOption[] o) => GUI.Record(text);
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record(text);
		public static void Label(GUIContent content, params GUILayoutOption[] o) => GUI.Record(content?.text);
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] o) => GUI.Record(content?.text);
		public static void Label(Texture image, params GUILayoutOption[] o) { }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] o) { }
		public static void Box(string text, params GUILayoutOption[] o) => GUI.Record(text);
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record(text);
		public static void Box(GUIContent content, params GUILayoutOption[] o) => GUI.Record(content?.text);
		public static bool Button(string text, params GUILayoutOption[] o) => GUI.Click(text, GUI.skin.button);
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Click(text, style);
		public static bool Button(GUIContent content, params GUILayoutOption[] o) => GUI.Click(content?.text, GUI.skin.button);
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] o) => GUI.Click(content?.text, style);
		public static bool Button(Texture image, params GUILayoutOption[] o) => GUI.Click(null, GUI.skin.button);
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] o) => GUI.Click(null, style);
		public static bool RepeatButton(string text, params GUILayoutOption[] o) => GUI.Click(text, GUI.skin.button);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] o) => GUI.Flip(value, text, GUI.skin.toggle);
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Flip(value, text, style);
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] o) => GUI.Flip(value, content?.text, GUI.skin.toggle);
		public static string TextField(string text, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static string TextArea(string text, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static string TextArea(string text, int maxLength, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] o) => value;
		public static float HorizontalSlider(float value, float left, float right, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] o) => value;
		public static float VerticalSlider(float value, float top, float bottom, params GUILayoutOption[] o) => value;
		public static float VerticalSlider(float value, float top, float bottom, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] o) => value;

		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record(text);
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { }
		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record(text);
		public static void EndHorizontal() { }
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, string text) => GUI.Record(text);
		public static void BeginArea(Rect r, GUIStyle style) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] o) => scroll;
		public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] o) => scroll;
		public static Vector2 BeginScrollView(Vector2 scroll, GUIStyle style, params GUILayoutOption[] o) => scroll;
		public static void EndScrollView() { }
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] o) => GUI.Window(id, r, func, text);
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Window(id, r, func, text);
	}
}
