// Stand-in for the Unity engine: the platform (Android, the game's target, unless a test sets
// another), links and quit written to the log, warnings, and PlayerPrefs kept in a plain text file in
// the working folder, one key=value a line, so that they last from one run to the next.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { Android, LinuxEditor }

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static void OpenURL(string url) {
			Player.Log("url " + url);
		}

		// as on a phone, the prefs are saved on the way out
		public static void Quit() {
			PlayerPrefs.Save();
			Player.Log("quit");
			Player.s_quit = true;
		}
	}

	public static class Debug {
		public static void LogWarning(object message) {
			Player.Log("warning " + message);
		}
	}

	public static class PlayerPrefs {
		public const string c_file = "playerprefs.txt";
		private static readonly Dictionary<string, int> s_values = new Dictionary<string, int>();

		public static bool HasKey(string key) {
			return s_values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			int _value;
			return s_values.TryGetValue(key, out _value) ? _value : 0;
		}

		public static void SetInt(string key, int value) {
			s_values[key] = value;
		}

		public static void Save() {
			List<string> _lines = new List<string>();
			foreach (KeyValuePair<string, int> _pair in s_values) { _lines.Add(_pair.Key + "=" + _pair.Value); }
			File.WriteAllLines(c_file, _lines);
		}

		internal static void Load() {
			s_values.Clear();
			if (!File.Exists(c_file)) { return; }
			foreach (string _line in File.ReadAllLines(c_file)) {
				string[] _pair = _line.Split('=');
				s_values[_pair[0]] = int.Parse(_pair[1]);
			}
		}
	}
}
