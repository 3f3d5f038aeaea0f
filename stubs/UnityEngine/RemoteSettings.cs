// Stand-in for Unity's RemoteSettings: there is no server, so the store is empty and Updated is never raised.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class RemoteSettings
	{
		public delegate void UpdatedEventHandler();

		public static event UpdatedEventHandler Updated;

		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue, v => Convert.ToInt32(v, CultureInfo.InvariantCulture)); }
		public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue, v => Convert.ToBoolean(v, CultureInfo.InvariantCulture)); }

		// Empties the store and drops the subscribers (called by the host's reset).
		internal static void Forget()
		{
			values.Clear();
			Updated = null;
		}

		static T Get<T>(string key, T defaultValue, Func<object, T> convert)
		{
			object value;
			return values.TryGetValue(key, out value) ? convert(value) : defaultValue;
		}
	}
}
