using UnityEngine;

/// <summary>
/// Remembers in PlayerPrefs the version the game was first installed at: the first call records
/// AppVersion.versionCode.
/// </summary>
public class AppVersionHistory
{
    /// <summary>
    /// True when the first install was older than versionCode. Example: first run at 40 and
    /// versionCode 50 give true; a first run at 70 gives false.
    /// </summary>
    public static bool IsUpdateOfOldVersion(int versionCode)
    {
        if (!PlayerPrefs.HasKey("FirstVersionCode"))
        {
            PlayerPrefs.SetInt("FirstVersionCode", AppVersion.versionCode);
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetInt("FirstVersionCode", AppVersion.versionCode) < versionCode;
    }
}
