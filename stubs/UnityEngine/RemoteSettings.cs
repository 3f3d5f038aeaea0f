// Stand-in for Unity's RemoteSettings: there is no server, so the store is empty and Updated is never raised.
namespace UnityEngine
{
	public static class RemoteSettings
	{
		public delegate void UpdatedEventHandler();

		public static event UpdatedEventHandler Updated;

		public static bool HasKey(string key) { return false; }
		public static int GetInt(string key, int defaultValue) { return defaultValue; }
		public static bool GetBool(string key, bool defaultValue) { return defaultValue; }

		// Drops the subscribers (called by the host's reset).
		internal static void Forget()
		{
			Updated = null;
		}
	}
}
