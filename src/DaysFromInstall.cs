using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Install day and run days, kept in PlayerPrefs as "yyyy-MM-dd" strings. Every call first records
/// today: "InstallDay" on the first run, and one more run day when today differs from "LastRunDay".
/// </summary>
public class DaysFromInstall
{
    const string DayFormat = "yyyy-MM-dd";

    static string DayToString(DateTime day)
    {
        return day.ToString(DayFormat, CultureInfo.InvariantCulture);
    }

    static void RecordRunDay()
    {
        string today = DayToString(DateTime.Today);
        if (PlayerPrefs.GetString("InstallDay", string.Empty) == string.Empty)
        {
            PlayerPrefs.SetString("InstallDay", today);
        }
        if (PlayerPrefs.GetString("LastRunDay", string.Empty) != today)
        {
            PlayerPrefs.SetString("LastRunDay", today);
            PlayerPrefs.SetInt("RunDayCount", PlayerPrefs.GetInt("RunDayCount", 0) + 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Whole days since the date kept under key; a key never set counts as today.
    /// </summary>
    public static int GetDays(string key)
    {
        RecordRunDay();
        string day = PlayerPrefs.GetString(key, DayToString(DateTime.Today));
        return (DateTime.Today - DateTime.ParseExact(day, DayFormat, CultureInfo.InvariantCulture)).Days;
    }

    /// <summary>
    /// On how many different days the game has run; today counts, so the first run gives 1.
    /// </summary>
    public static int GetRunDayCount()
    {
        RecordRunDay();
        return PlayerPrefs.GetInt("RunDayCount", 0);
    }

    /// <summary>
    /// Days since install as a short string for utm_term, such as "12".
    /// </summary>
    public static string GetDaysStr()
    {
        return GetDays("InstallDay").ToString();
    }
}
