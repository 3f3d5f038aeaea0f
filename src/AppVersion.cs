/*
 * Turns the integer versionCode into dotted version strings and tags them with an Amazon or GP
 * store label, chosen by AppInfo.IsAmazonBuild.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AppVersion : MonoBehaviour
{
//============================
	public const int versionCode = 70;

	public static string Version { get { return VersionCodeToVString(versionCode); } }
	public static string VersionPlatform { get { return VersionCodeToVString(versionCode) +" "+ GetAppPlatform(); } }

	/// <summary>
	/// Splits the code into hundreds, tens and units, and drops the units when they are zero, so 70
	/// gives "0.7" and 123 gives "1.2.3".
	/// </summary>
	public static string VersionCodeToVString(int versionCode) {
		int v100 = versionCode / 100;
		int v10 = (versionCode - v100 * 100) / 10;
		int v1 = versionCode - v100 * 100 - v10 * 10;
		if (v1 > 0) {
			return string.Empty + v100 + "." + v10 + "." + v1;
		} else {
			return string.Empty + v100 + "." + v10;
		}
	}
	public static string VersionCodeToVString4(int versionCode) {
		int v100 = versionCode / 100;
		int v10 = (versionCode - v100 * 100) / 10;
		int v1 = versionCode - v100 * 100 - v10 * 10;
		return string.Empty + v100 + "." + v10 + "." + v1 + ".0";
	}

	public static string GetAppPlatform() {
        if (AppInfo.IsAmazonBuild) {
			return "Amazon";
		} else {
			return "GP";
		}
	}

//============================
	// Use this for initialization
	void Start () {
	}

	public static void TargetAndroidStore() {
	}
}
