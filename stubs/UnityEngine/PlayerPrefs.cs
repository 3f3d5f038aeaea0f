// Stand-in for Unity's PlayerPrefs: kept in the file UnityHost.PlayerPrefsPath, one "type<TAB>key<TAB>value"
// line a key (type i or s; tab, newline and backslash escaped), read on first use or when the path changes,
// written at every change and on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedPath;

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			string path = UnityHost.PlayerPrefsPath;
			if (string.IsNullOrEmpty(path) || values == null)
				return;
			var sb = new StringBuilder();
			foreach (var pair in values) {
				string type = pair.Value is int ? "i" : "s";
				string value = pair.Value.ToString();
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		// Forgets what was read, so the next use reads the file again (called by the host's reset).
		internal static void Forget() { values = null; loadedPath = null; }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		static void Set(string key, object value)
		{
			// Each Set writes the whole file at once; Unity keeps changes in memory until Save is
			// called or the application quits.
			Values[key] = value ?? "";
			Save();
		}

		static Dictionary<string, object> Values
		{
			get {
				string path = UnityHost.PlayerPrefsPath;
				if (values == null || loadedPath != path) {
					values = Read(path);
					loadedPath = path;
				}
				return values;
			}
		}

		static Dictionary<string, object> Read(string path)
		{
			var read = new Dictionary<string, object>();
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return read;
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i")
					read[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else
					read[key] = value;
			}
			return read;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}
	}
}
