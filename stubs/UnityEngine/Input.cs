// Stand-in for the Unity engine: Input (keys, buttons, axes, mouse, touches) fed by the host's setters.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, PageUp = 280, PageDown,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keyDown = new HashSet<KeyCode>(), keyHeld = new HashSet<KeyCode>(), keyUp = new HashSet<KeyCode>(), keyNextUp = new HashSet<KeyCode>();
		static readonly HashSet<string> btnDown = new HashSet<string>();
		static readonly bool[] mDown = new bool[3], mHeld = new bool[3], mUp = new bool[3], mNextUp = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		static readonly Dictionary<int, Vector2> lastTouch = new Dictionary<int, Vector2>();

		public static Vector3 mousePosition { get; private set; }

		// ---- host setters ----
		public static void HostKey(KeyCode k) { keyDown.Add(k); keyHeld.Add(k); keyNextUp.Add(k); }
		public static void HostButton(string b) => btnDown.Add(b);
		public static void HostAxis(string name, float v) => axes[name] = v;
		// A moved touch's deltaPosition is its change since that finger's last touch, as the engine reports it.
		public static void HostTouches(Touch[] t)
		{
			touchList = t ?? new Touch[0];
			for (int i = 0; i < touchList.Length; i++)
			{
				Vector2 last;
				if (touchList[i].phase == TouchPhase.Moved && touchList[i].deltaPosition == Vector2.zero && lastTouch.TryGetValue(touchList[i].fingerId, out last))
					touchList[i].deltaPosition = touchList[i].position - last;
				lastTouch[touchList[i].fingerId] = touchList[i].position;
			}
		}
		public static void HostMouse(string phase, float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			switch (phase)
			{
				case "down": mDown[0] = mHeld[0] = true; break;
				case "up": mUp[0] = true; mHeld[0] = false; break;
				case "click": mDown[0] = mHeld[0] = true; mNextUp[0] = true; break;
			}
		}
		internal static void Release() { mUp[0] = true; mHeld[0] = false; }

		internal static void EndFrame()
		{
			keyDown.Clear(); keyUp.Clear();
			foreach (var k in keyNextUp) { keyUp.Add(k); keyHeld.Remove(k); }
			keyNextUp.Clear();
			btnDown.Clear();
			for (int i = 0; i < 3; i++)
			{
				mDown[i] = false;
				mUp[i] = mNextUp[i];
				if (mNextUp[i]) mHeld[i] = false;
				mNextUp[i] = false;
			}
			// Every touch is cleared at the end of the frame, so a finger held still must be sent
			// again each frame. Unity keeps reporting it as stationary.
			touchList = new Touch[0];
		}

		internal static void Reset()
		{
			EndFrame(); EndFrame();
			keyHeld.Clear(); axes.Clear(); lastTouch.Clear();
			for (int i = 0; i < 3; i++) mHeld[i] = false;
			mousePosition = Vector3.zero;
		}

		// ---- queries ----
		public static bool GetKey(KeyCode k) => keyHeld.Contains(k) || (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 && mHeld[k - KeyCode.Mouse0]);
		public static bool GetKeyDown(KeyCode k) => keyDown.Contains(k) || (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 && mDown[k - KeyCode.Mouse0]);
		public static bool GetKeyUp(KeyCode k) => keyUp.Contains(k) || (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2 && mUp[k - KeyCode.Mouse0]);
		public static bool GetKeyUp(string name) => GetKeyUp(Key(name));

		// Key names as the engine spells them: "a", "1", "escape", "space", "left shift", "up", "[1]".
		static KeyCode Key(string name)
		{
			var n = name.Trim().ToLowerInvariant();
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
			if (n.Length == 3 && n[0] == '[' && n[1] >= '0' && n[1] <= '9') return KeyCode.Keypad0 + (n[1] - '0');
			switch (n)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.KeypadEnter;
				case "page up": return KeyCode.PageUp;
				case "page down": return KeyCode.PageDown;
			}
			KeyCode k;
			// An unknown name gives KeyCode.None, so GetKeyUp returns false, whereas Unity throws
			// for a key name it does not know.
			return Enum.TryParse(n.Replace(" ", ""), true, out k) ? k : KeyCode.None;
		}

		/// <summary>
		/// A button or axis that was never set gives false or 0 here, whereas Unity throws for one
		/// that is not set up in its input settings.
		/// </summary>
		public static bool GetButtonDown(string name) => btnDown.Contains(name);
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

		public static bool GetMouseButtonDown(int b) => b >= 0 && b < 3 && mDown[b];
		public static bool GetMouseButtonUp(int b) => b >= 0 && b < 3 && mUp[b];

		public static Touch[] touches => (Touch[])touchList.Clone();
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
	}
}
