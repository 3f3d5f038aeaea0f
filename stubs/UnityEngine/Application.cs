// Stand-in for Unity's Application and SystemInfo, answering for this machine (a Linux player).
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, LinuxPlayer = 13 }

	public enum SystemLanguage { Belarusian = 3, English = 10, French = 14, German = 15, Russian = 30, Spanish = 34, Ukrainian = 37, Unknown = 42 }

	public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// From the machine's UI culture (CultureInfo.CurrentUICulture).
		public static SystemLanguage systemLanguage
		{
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
					case "be": return SystemLanguage.Belarusian;
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					case "uk": return SystemLanguage.Ukrainian;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// This only writes the URL to UnityHost.Output, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { UnityHost.Output("open " + url); }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		public static OperatingSystemFamily operatingSystemFamily
		{
			get {
				return OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows
					: OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX
					: OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystemFamily.Other;
			}
		}

		// The machine's model as its firmware names it, or its host name when that can't be read.
		public static string deviceModel
		{
			get {
				const string product = "/sys/class/dmi/id/product_name";
				try {
					return File.ReadAllText(product).Trim();
				} catch (Exception) {
					return Environment.MachineName;
				}
			}
		}
	}
}
