// Stand-in only (no Unity counterpart): clears the static state of PlayerPrefs, RemoteSettings and Resources when
// the host resets, as a fresh start of the player would.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class LeavesReset
	{
#pragma warning disable CA2255 // the engine assembly subscribes itself to the host's reset when it loads
		[ModuleInitializer]
		internal static void Subscribe()
		{
			UnityHost.OnReset += () => {
				PlayerPrefs.Forget();
				RemoteSettings.Forget();
				Resources.Forget();
			};
		}
	}
}
