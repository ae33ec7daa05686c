// Stand-in for the engine's services: Application, Screen, Debug, Input (touches and keys fed by
// the host), PlayerPrefs (int values kept in a text file the host names), Resources (text files
// under the output's Resources/ folder), LayerMask, GUI (buttons the host clicks by their text;
// labels kept for the host's screen dump) and Gizmos (editor drawing: nothing here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logCallback;

		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static bool isEditor { get { return false; } }

		// What the phone's network is: the host and tests may set it.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// Both take effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }

		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 960;
		public static int height { get; private set; } = 640;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		// A release build unless the host or a test says otherwise.
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogError(object message) { Write(message, LogType.Error); }

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Error ? "ERROR: " + text : text);
			if (Application.logCallback != null) Application.logCallback(text, string.Empty, type);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, Menu = 319 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Follows the first touch, as on a phone.
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// The touches of the next frame, set by the host.
		public static void SetTouches(params Touch[] next)
		{
			touches = next;
			if (next.Length > 0) mousePosition = next[0].position;
		}

		// A key pressed in the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			touches = new Touch[0];
			keysDown.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);
		static string file;

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		// The file Save writes, named by the host; the values it already holds are read in.
		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.LastIndexOf('=');
				int value;
				if (split > 0 && int.TryParse(line.Substring(split + 1), out value)) values[line.Substring(0, split)] = value;
			}
		}

		public static IEnumerable<KeyValuePair<string, int>> All { get { return values; } }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class PhysicMaterial : Object { }

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file) || !type.IsAssignableFrom(typeof(TextAsset))) return null;
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class LayerMask
	{
		static readonly string[] names = {
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null,
			"Bungees", "Slingshot", "Props", "Parallax", "Targets", "Stones", "NGUI"
		};

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class GUI
	{
		static readonly List<string> clicked = new List<string>();
		static readonly List<string> armed = new List<string>();

		public static Color color = Color.white;

		// What OnGUI drew in the last frame: labels, and buttons in brackets.
		public static readonly List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text)
		{
			drawn.Add("[" + text + "]");
			return armed.Remove(text);
		}

		public static void Label(Rect position, string text) { drawn.Add(text); }

		// A click on the button with this text, seen by the next frame's OnGUI.
		public static void Click(string text) { clicked.Add(text); }

		internal static void BeginFrame()
		{
			drawn.Clear();
			armed.Clear();
			armed.AddRange(clicked);
			clicked.Clear();
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
