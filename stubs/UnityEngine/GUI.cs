// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, skins, styles), recording what is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class GUIStyle
	{
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);
		public override string ToString() => name;
	}

	public class GUISkin : Object
	{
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

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;
		static List<string> drawn = new List<string>();
		static readonly List<string> clicks = new List<string>();

		public static List<string> Shown = new List<string>();
		public static bool enabled = true;
		public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }

		// A click for this frame: the first button drawn with this caption or style name returns true; a click no button takes is dropped at the frame's end.
		public static void HostClick(string captionOrStyle)
		{
			clicks.Add(captionOrStyle);
			Input.Release();
		}

		internal static void BeginFrame() => drawn = new List<string>();
		internal static void BeforeOnGUI()
		{
			currentSkin = defaultSkin; enabled = true;
		}
		internal static void EndFrame() { Shown = drawn; clicks.Clear(); }
		internal static void Reset() { clicks.Clear(); drawn = new List<string>(); Shown = new List<string>(); BeforeOnGUI(); }

		internal static void Record(string text) { if (!string.IsNullOrEmpty(text)) drawn.Add(text); }
		internal static bool Click(string text, GUIStyle style)
		{
			Record(text);
			if (!enabled) return false;
			string sname = style?.name;
			int i = clicks.FindIndex(c => c == text || (sname != null && c == sname));
			if (i < 0) return false;
			clicks.RemoveAt(i);
			return true;
		}

		/// <summary>
		/// Only the text is recorded. Nothing is drawn and the rect is ignored, whereas Unity draws
		/// the label inside that rect.
		/// </summary>
		public static void Label(Rect r, string text) => Record(text);
		public static void Label(Rect r, string text, GUIStyle style) => Record(text);

		public static bool Button(Rect r, string text) => Click(text, skin.button);
		public static bool Button(Rect r, string text, GUIStyle style) => Click(text, style);

		// A toggle flips when the host clicks it, like a button.
		internal static bool Flip(bool value, string text, GUIStyle style) => Click(text, style) ? !value : value;

		/// <summary>
		/// The window function runs at once and the rect comes back unchanged, whereas Unity
		/// returns the rect as the user has dragged it.
		/// </summary>
		public static Rect Window(int id, Rect r, WindowFunction func, string text) { Record(text); func(id); return r; }
		public static void DragWindow(Rect r) { }
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();

		public static void Label(string text, params GUILayoutOption[] o) => GUI.Record(text);
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Record(text);
		public static bool Button(string text, params GUILayoutOption[] o) => GUI.Click(text, GUI.skin.button);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] o) => GUI.Flip(value, text, GUI.skin.toggle);
		/// <summary>
		/// Typing never edits the text here: it comes back exactly as passed in, unlike Unity's
		/// text field.
		/// </summary>
		public static string TextField(string text, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		public static string TextArea(string text, params GUILayoutOption[] o) { GUI.Record(text); return text; }
		/// <summary>
		/// The value comes back unchanged because nothing can drag this slider, unlike Unity's
		/// slider.
		/// </summary>
		public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] o) => value;
		public static float VerticalSlider(float value, float top, float bottom, params GUILayoutOption[] o) => value;

		public static void Space(float pixels) { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		/// <summary>
		/// The scroll position is returned as passed in, so nothing ever scrolls, unlike Unity.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] o) => scroll;
		public static void EndScrollView() { }
	}
}
