// Stand-in for the Unity engine: Time, Screen, Application, Debug and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double t;
		public static float time => (float)t;
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			t += deltaTime;
		}
		internal static void Reset() { t = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1400 by 790 here, whereas Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width => 1400;
		public static int height => 790;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static bool quit;
		public static string loadedLevelName { get; internal set; } = "";
		static string dataFolder = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static string persistentDataPath { get { Directory.CreateDirectory(dataFolder); return dataFolder; } set => dataFolder = value; }

		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static void Quit() => quit = true;
	}

	public static class Debug
	{
		public static List<string> Lines = new List<string>();
		static void Add(string s) { Lines.Add(s); Console.Out.WriteLine(s); }
		public static void Log(object message) => Add(message?.ToString() ?? "Null");
		/// <summary>
		/// Errors are logged exactly like plain messages, with no error level, unlike Unity.
		/// </summary>
		public static void LogError(object message) => Log(message);
		public static void LogException(Exception e)
		{
			Add(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e.StackTrace);
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
