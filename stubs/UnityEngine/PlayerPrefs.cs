// Stand-in for the Unity engine (UnityEngine): not Unity; only what this game and its player call.
// PlayerPrefs in memory, optionally written through to a plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		// key -> (type letter I/F/S, value as text)
		static readonly Dictionary<string, (char type, string value)> prefs = new Dictionary<string, (char, string)>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) {
			return prefs.TryGetValue(key, out var e) && e.type == 'I' ? int.Parse(e.value, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f) {
			return prefs.TryGetValue(key, out var e) && e.type == 'F' ? float.Parse(e.value, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") {
			return prefs.TryGetValue(key, out var e) && e.type == 'S' ? e.value : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, 'I', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'F', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 'S', value ?? ""); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		// Stand-in extension: null = memory only (and clears it); else loads path if it exists and writes every change to it.
		// File: one entry a line, "type<TAB>key<TAB>value".
		public static void UseFile(string path) {
			prefs.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path)) {
				var parts = line.Split('\t');
				if (parts.Length == 3 && parts[0].Length == 1) prefs[parts[1]] = (parts[0][0], parts[2]);
			}
		}

		static void Set(string key, char type, string value) { prefs[key] = (type, value); Save(); }
		static void Save() {
			if (file == null) return;
			var sb = new StringBuilder();
			foreach (var kv in prefs) sb.Append(kv.Value.type).Append('\t').Append(kv.Key).Append('\t').Append(kv.Value.value).Append('\n');
			File.WriteAllText(file, sb.ToString());
		}
	}
}
