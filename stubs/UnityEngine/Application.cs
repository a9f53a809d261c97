// Stand-in for the Unity engine (UnityEngine): Application, Screen, Resolution, PlayerPrefs (a file in the save folder), Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Fakes Unity's Application, Screen, PlayerPrefs and Debug for the host program: LoadLevel
	/// only queues a scene load for the end of the next Engine.Frame, and Quit only raises
	/// Engine.QuitRequested.
	/// </summary>
	public static class Application {
		public static string dataPath => Engine.DataPath;
		public static string persistentDataPath => Engine.SavePath;
		/// <summary>
		/// These are fixed values: never the editor, always playing.
		/// </summary>
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string loadedLevelName => Engine.LoadedLevel;
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		static Resolution current;
		public static Resolution currentResolution => current;
		/// <summary>
		/// This is a fixed list of six modes, where Unity reports the display's own.
		/// </summary>
		public static Resolution[] resolutions => new[] { R(640, 480), R(800, 600), R(1024, 768), R(1280, 720), R(1280, 1024), R(1920, 1080) };
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool full) { current = R(w, h); fullScreen = full; }
		static Resolution R(int w, int h) { return new Resolution { width = w, height = h }; }
		internal static void ResetModes() { current = R(1024, 768); fullScreen = false; }
		static Screen() { ResetModes(); }
	}

	// Kept in Engine.SavePath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" line each, written on every change.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string loadedFrom;
		static string File => Engine.SavePath == null ? null : Path.Combine(Engine.SavePath, "PlayerPrefs.txt");
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s) { return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		internal static void Load() {
			prefs = new Dictionary<string, object>();
			loadedFrom = File;
			if (loadedFrom == null || !System.IO.File.Exists(loadedFrom)) return;
			foreach (string line in System.IO.File.ReadAllLines(loadedFrom)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = Unesc(p[2]);
				prefs[Unesc(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
			}
		}
		static Dictionary<string, object> Prefs { get { if (prefs == null || loadedFrom != File) Load(); return prefs; } }
		public static void Save() {
			string f = File;
			if (f == null) return;
			Directory.CreateDirectory(Engine.SavePath);
			System.IO.File.WriteAllLines(f, Prefs.Select(kv => Esc(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		static void Set(string k, object v) { Prefs[k] = v; Save(); }
		static T Get<T>(string k, T d) { object v; return Prefs.TryGetValue(k, out v) && v is T t ? t : d; }

		public static bool HasKey(string k) { return Prefs.ContainsKey(k); }
		public static void SetInt(string k, int v) { Set(k, v); }
		public static void SetFloat(string k, float v) { Set(k, v); }
		public static int GetInt(string k) { return Get(k, 0); }
		public static float GetFloat(string k) { return Get(k, 0f); }
	}

	public static class Debug {
		/// <summary>
		/// Messages go to standard output with a bracketed kind, not to Unity's console.
		/// </summary>
		static void Write(string kind, object m) { Console.Out.WriteLine("[" + kind + "] " + (m == null ? "Null" : m.ToString())); }
		public static void Log(object m) { Write("log", m); }
		public static void LogWarning(object m) { Write("warning", m); }
		public static void LogError(object m) { Write("error", m); }
	}
}
