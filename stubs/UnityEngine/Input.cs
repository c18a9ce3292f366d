// Plain stand-in for Unity's input, time, screen, log and saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch { public TouchPhase phase; }

	// One finger, which the host puts down, moves and lifts.
	public static class Input
	{
		internal static TouchPhase? finger;
		public static Vector3 mousePosition;
		public static int touchCount => finger == null ? 0 : 1;
		public static Touch GetTouch(int index) => new Touch { phase = finger.Value };
		/// <summary>
		/// The button argument is ignored here, and any number reports the finger's Began frame;
		/// Unity tracks each mouse button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => finger == TouchPhase.Began;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// This is fixed at 0.02, whereas Unity gives the real length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

	public static class Screen
	{
		public static ScreenOrientation orientation;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
	}

	// Kept in PlayerPrefs.txt in the working directory, "key=value" a line, so a restart keeps them.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() => File.Delete(file);
	}
}
