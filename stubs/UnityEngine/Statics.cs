// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Application, PlayerPrefs, Resources,
// Debug and AndroidJavaClass. PlayerPrefs persist to a file; Resources reads the game's folder of blank
// placeholder assets; Input holds what the host sets; levels loaded, PlayerPrefs written, URLs opened and
// calls to the Java side are printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
		public static int frameCount { get { return Engine.frame; } }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323 }

	/// <summary>Keys, pointer, mouse buttons and device tilt, as the host sets them between frames.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton(int b) { return mouseHeld[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }

		/// <summary>Not Unity's API: the host presses or releases a key; Down and Up last one frame.</summary>
		public static void SetKey(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			if (!pressed && held.Remove(k)) up.Add(k);
		}
		/// <summary>Not Unity's API: the host presses or releases a mouse button.</summary>
		public static void SetMouseButton(int b, bool pressed)
		{
			if (pressed && !mouseHeld[b]) mouseDown[b] = true;
			if (!pressed && mouseHeld[b]) mouseUp[b] = true;
			mouseHeld[b] = pressed;
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
		}
		internal static void Reset()
		{
			held.Clear(); EndFrame();
			for (int i = 0; i < 3; i++) mouseHeld[i] = false;
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0, 0, -1);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed 1024 by 768 until the host sets them, unlike Unity, where width and height report
		/// the actual screen or window.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool fullScreen = true;
	}

	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The device: Android (the Java side in stubs/), or IPhonePlayer when SHOPPINGMALL_PLATFORM says so.</summary>
		public static RuntimePlatform platform = Environment.GetEnvironmentVariable("SHOPPINGMALL_PLATFORM") == "IPhonePlayer" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
		public static int loadedLevel { get { return Array.IndexOf(Engine.SceneNames, Engine.LoadedLevelName); } }
		public static string persistentDataPath
		{
			// A fixed folder under the local application data folder, unlike Unity's, which
			// depends on the platform and the project's company and product names.
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShoppingMall"); }
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(Engine.SceneNames[index]); }
		/// <summary>
		/// Loads at once and returns a fresh AsyncOperation, unlike Unity, which loads over later
		/// frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { Engine.LoadLevel(name); return new AsyncOperation(); }
		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("open url " + url); }
		public static void Quit()
		{
			Engine.Log("app quit");
			// Only sets a flag, unlike Unity, which closes the player.
			Engine.QuitRequested = true;
		}
	}

	/// <summary>Kept in a file (SHOPPINGMALL_PREFS, or PlayerPrefs.txt in persistentDataPath), so state lasts between runs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		public static string FilePath
		{
			get { return path ?? Environment.GetEnvironmentVariable("SHOPPINGMALL_PREFS") ?? Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
			set { path = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('=');
						if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return values;
			}
		}

		static void Write(string key, string value)
		{
			Values[key] = value;
			Engine.Log("prefs " + key + "=" + value);
			// Every Set writes the whole file at once, unlike Unity, which writes on Save or on
			// quit.
			Save();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static void SetInt(string key, int value) { Write(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int r;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out r) ? r : defaultValue;
		}
		public static void SetString(string key, string value) { Write(key, value); }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public sealed class TextAsset : Object
	{
		public string text = "";
	}

	/// <summary>Loads from the game's Resources folder (blank placeholders): audio gives an AudioClip, a .prefab a placeholder prefab.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			string file = Path.GetFileName(path);
			if (file.Length == 0 || !Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, file + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == file) return Asset(f);
			return null;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			List<Object> list = new List<Object>();
			if (Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
				{
					Object o = Asset(f);
					if (o != null) list.Add(o);
				}
			}
			return list.ToArray();
		}

		static Object Asset(string file)
		{
			Object o;
			if (cache.TryGetValue(file, out o)) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".wav": case ".ogg": case ".mp3":
					o = new AudioClip { name = name };
					break;
				case ".prefab":
					Engine.creatingAsset = true;
					try { o = new GameObject(name) { placeholder = true }; }
					finally { Engine.creatingAsset = false; }
					break;
				case ".json": case ".txt":
					o = new TextAsset { name = name, text = File.ReadAllText(file) };
					break;
				default:
					return null;
			}
			cache[file] = o;
			return o;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("debug " + message); }
		public static void LogWarning(object message) { Engine.Log("debug warning " + message); }
		public static void LogError(object message) { Engine.Log("debug error " + message); }
	}

	/// <summary>Reaches the stand-in of a Java class: the C# class of the same full name in stubs/.</summary>
	public class AndroidJavaClass
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Engine.Log("java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			Type t = typeof(AndroidJavaClass).Assembly.GetType(className);
			MethodInfo m = t == null ? null : t.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
			if (m == null || m.GetParameters().Length != args.Length)
				throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + methodName);
			m.Invoke(null, args);
		}
	}
}
