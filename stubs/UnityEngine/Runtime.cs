// Stand-in for the Unity engine: time, the console log, the application and device, the screen and PlayerPrefs kept in persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public partial class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Same value as time, so it moves only by what Advance adds; Unity reports real seconds
		/// since startup, regardless of timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeScale { get; set; }

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
			Engine.Frame = 0;
		}

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			time += dt;
		}
	}

	public partial class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public partial class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.game"; } }
		public static string loadedLevelName { get { return Engine.ActiveScene; } }
		/// <summary>
		/// Fixed at Android whatever machine runs this stub, while Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && c.Parent != CultureInfo.InvariantCulture && c.Parent != c) c = c.Parent;
				SystemLanguage l;
				if (c == CultureInfo.InvariantCulture) return SystemLanguage.English;
				return Enum.TryParse(c.EnglishName, out l) ? l : SystemLanguage.Unknown;
			}
		}

		// A test's own switch: the device is offline (Engine.Reset sets it back online).
		public static bool TestOffline;

		static Application() { Engine.WorldReset += delegate { TestOffline = false; }; }

		public static NetworkReachability internetReachability
		{
			get { return !TestOffline ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// Nothing is opened here: the URL is recorded in Engine.OpenedUrls and logged, while Unity
		/// hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.OpenedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}
	}

	public partial class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public sealed partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public partial class Screen
	{
		private static int _width = 1920;
		private static int _height = 1080;

		public static int width { get { return _width; } }
		public static int height { get { return _height; } }
		public static int sleepTimeout { get; set; }

		/// <summary>
		/// The fullscreen flag is ignored here; Unity applies it along with the size.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			_width = width;
			_height = height;
		}
	}

	public partial class PlayerPrefs
	{
		private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			_values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]);
				string value = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else _values[key] = value;
			}
		}

		public static void Save()
		{
			if (Application.persistentDataPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in _values)
			{
				string type = kv.Value is int ? "i" : "s";
				string value = string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value);
				lines.Add(string.Join("\t", type, Uri.EscapeDataString(kv.Key), Uri.EscapeDataString(value)));
			}
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>
		/// Every set rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		private static void Set(string key, object value)
		{
			_values[key] = value;
			Save();
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object v;
			return _values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public partial class WWW : CustomYieldInstruction, IDisposable
	{
		/// <summary>
		/// Always false and nothing is fetched, so a yield on it ends at once; Unity's WWW waits
		/// for its download.
		/// </summary>
		public override bool keepWaiting { get { return false; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
		public void Dispose() { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public partial struct Scene
	{
		private readonly string _name;
		internal Scene(string name) { _name = name; }
		public string name { get { return _name; } }
	}

	public partial class SceneManager
	{
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

		internal static void RaiseSceneLoaded()
		{
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}
	}
}
