// Stand-in for the Unity engine: Application, PlayerPrefs (a file), Resources (files beside the build), Input, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Application {
		static string s_persistentDataPath;
		public static List<string> openedURLs = new List<string>();
		public static bool quitRequested;
		public static int targetFrameRate = -1;

		/// <summary>
		/// Always Android here, whatever machine runs the code.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string persistentDataPath {
			get => s_persistentDataPath ?? (persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData"));
			set { Directory.CreateDirectory(value); s_persistentDataPath = value; }
		}

		public static void LoadLevel(int index) => Engine.s_level = index;
		public static void CaptureScreenshot(string filename) => File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Engine.ScreenPicture.EncodeToPNG());
		/// <summary>
		/// The URL is only recorded and logged; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets a flag that the tests read; the process keeps running, unlike a Unity player.
		/// </summary>
		public static void Quit() => quitRequested = true;
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) => new AsyncOperation();
		/// <summary>
		/// Always true for any mode, even with no request made; on a device Unity grants it only
		/// after the user allows it.
		/// </summary>
		public static bool HasUserAuthorization(UserAuthorization mode) => true;
	}

	// Kept in memory and written to <persistentDataPath>/PlayerPrefs.txt on every Set: a line per key, "i|s<TAB>key<TAB>value" escaped.
	public static class PlayerPrefs {
		static string s_file;
		static Dictionary<string, object> s_prefs;

		static Dictionary<string, object> Prefs {
			get {
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (file != s_file) {
					s_file = file;
					s_prefs = new Dictionary<string, object>();
					if (File.Exists(file))
						foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3)) {
							string v = Uri.UnescapeDataString(p[2]);
							s_prefs[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : v;
						}
				}
				return s_prefs;
			}
		}

		static void Set(string key, object value) {
			Prefs[key] = value;
			File.WriteAllLines(s_file, s_prefs.Select(p => (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
				+ Uri.EscapeDataString(p.Value.ToString())));
		}
		static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
	}

	public sealed class TextAsset : Object {
		public string text { get; internal set; }
	}

	// Assets are the files under Resources/ beside the build: *.png and *.jpg load as Texture2D, *.txt as TextAsset.
	public static class Resources {
		static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) {
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			return Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Select(LoadFile).FirstOrDefault(o => o is not null) : null;
		}

		public static Object[] LoadAll(string path) {
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(Path.GetFileName, StringComparer.Ordinal).Select(LoadFile).Where(o => o is not null).ToArray();
		}

		static Object LoadFile(string file) {
			if (s_cache.TryGetValue(file, out Object o)) return o;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".txt") o = new TextAsset { text = File.ReadAllText(file) };
			else if (ext == ".png" || ext == ".jpg") {
				var t = new Texture2D(2, 2);
				if (t.LoadImage(File.ReadAllBytes(file))) o = t;
			}
			if (o is not null) { o.m_name = Path.GetFileNameWithoutExtension(file); s_cache[file] = o; }
			return o;
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public sealed class Gyroscope {
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input {
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		public static int touchCount;
		public static readonly Gyroscope gyro = new Gyroscope();
		public static bool GetKey(KeyCode key) => s_keys.Contains(key);
		public static void SetKey(KeyCode key, bool down) { if (down) s_keys.Add(key); else s_keys.Remove(key); }
	}

	public static class SystemInfo {
		public static string deviceModel => "Stand-in device";
	}
}
