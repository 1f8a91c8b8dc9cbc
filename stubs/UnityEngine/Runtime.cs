// Stand-in for the Unity engine's runtime services: time, logging, saved settings, layers, input, the
// application and the screen. Their state is set by Host, the stand-in's host part.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float timeSinceLevelLoad { get { return Host.time - Host.levelLoadTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	// Kept in a text file of key=value lines when Host.PrefsFile names one, so a setting survives a restart.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string file;

		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.LastIndexOf('=');
				int value;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value)) values[line.Substring(0, eq)] = value;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }

		/// <summary>
		/// Every SetInt rewrites the whole file at once, whereas Unity writes its prefs to disk on
		/// quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask mask; mask.value = value; return mask; }
		public static int NameToLayer(string layerName) { int i = Array.IndexOf(Host.layers, layerName); return i; }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// What the host fed for this frame: a released mouse button or key, touches; axes stay until changed.
	public static class Input
	{
		internal static bool mouseUp;
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static Touch[] frameTouches = new Touch[0];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can report a release here; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static Touch[] touches { get { return frameTouches; } }
		/// <summary>
		/// An axis missing from the table reads 0 here, whereas Unity throws for an axis that is
		/// not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }

		internal static void ClearFrame()
		{
			mouseUp = false;
			keysUp.Clear();
			frameTouches = new Touch[0];
		}
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.Platform; } }
		/// <summary>
		/// Always reports a local network, unlike Unity, which reports the device's actual
		/// reachability.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void Quit() { Console.WriteLine("Application.Quit"); Host.QuitRequested = true; }
		// Completes a frame later, at the end of the next frame.
		public static void LoadLevelAsync(string name) { Host.RequestLoad(name); }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }
}
