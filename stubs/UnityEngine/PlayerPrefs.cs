// Stand-in for the Unity engine: PlayerPrefs, kept in a text file so progress outlives a run.
// The file is read when first needed and written at the end of a frame that changed it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static bool dirty;
		static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".arena-game.prefs");

		// Where the values are kept; setting it reads that file.
		public static string FilePath {
			get { return path; }
			// Unity's PlayerPrefs has no FilePath; setting it drops any unsaved changes without
			// writing them, and the new file is read on the next access.
			set { path = value; values = null; dirty = false; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
					string[] part = line.Split('\t');
					if (part.Length != 3) continue;
					string key = Unescape(part[1]), text = Unescape(part[2]);
					if (part[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
					else if (part[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
					else values[key] = text;
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		static void Set(string key, object value) {
			if (Values.TryGetValue(key, out object old) && old.Equals(value)) return;
			Values[key] = value;
			dirty = true;
		}
		static T Get<T>(string key, T defaultValue) {
			return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void Save() {
			if (!dirty) return;
			StringBuilder b = new StringBuilder();
			foreach (var pair in Values) {
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				b.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			File.WriteAllText(path, b.ToString(), Encoding.UTF8);
			dirty = false;
		}
	}
}
