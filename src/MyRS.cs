using UnityEngine;

/// <summary>
/// Remote settings access: a value is replaced only when the remote settings hold its key.
/// </summary>
public class MyRS
{
    public static bool UpdateValue(string key, ref int value)
    {
        if (!RemoteSettings.HasKey(key))
        {
            return false;
        }
        value = RemoteSettings.GetInt(key, value);
        return true;
    }

    public static bool UpdateValue(string key, ref bool value)
    {
        if (!RemoteSettings.HasKey(key))
        {
            return false;
        }
        value = RemoteSettings.GetBool(key, value);
        return true;
    }

    public static int GetInt(string key, int defaultValue)
    {
        return RemoteSettings.GetInt(key, defaultValue);
    }
}
