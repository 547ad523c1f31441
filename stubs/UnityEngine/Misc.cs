// Stand-in for the Unity engine: Time, Screen, Application, Debug and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double t, real, levelStart;
		public static float time => (float)t;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime => deltaTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime => (float)t;
		public static float realtimeSinceStartup => (float)real;
		public static float unscaledTime => (float)real;
		public static float timeSinceLevelLoad => (float)(t - levelStart);
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			t += deltaTime;
			real += dt;
		}
		internal static void Reset() { t = real = levelStart = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1f; frameCount = 0; }
	}

	public static class Screen
	{
		public static int width => 1400;
		public static int height => 790;
		public static float dpi => 96f;
		public static bool showCursor = true, lockCursor, fullScreen;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static bool quit;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel => Engine.SceneIndex(loadedLevelName);
		static string dataFolder = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static string persistentDataPath { get { Directory.CreateDirectory(dataFolder); return dataFolder; } set => dataFolder = value; }
		public static string dataPath => persistentDataPath;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => false;
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static void LoadLevel(int index) => Engine.pendingLoad = Engine.SceneName(index);
		public static void Quit() => quit = true;
		public static void OpenURL(string url) { }
	}

	public static class Debug
	{
		public static List<string> Lines = new List<string>();
		public static bool isDebugBuild => true;
		static void Add(string s) { Lines.Add(s); Console.Out.WriteLine(s); }
		public static void Log(object message) => Add(message?.ToString() ?? "Null");
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Log(message);
		public static void LogWarning(object message, Object context) => Log(message);
		public static void LogError(object message) => Log(message);
		public static void LogError(object message, Object context) => Log(message);
		public static void LogException(Exception e)
		{
			Add(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e.StackTrace);
		}
		public static void LogException(Exception e, Object context) => LogException(e);
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration = 0, bool depthTest = true) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float duration = 0, bool depthTest = true) { }
		public static void Break() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
}
