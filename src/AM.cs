using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// The game's analytics entry: an event name and then its values, recorded as a custom analytics
/// event whose parameters are Value1, Value2 and so on.
/// </summary>
public class AM
{
    public static void LogEvent(string eventName, params string[] values)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        for (int i = 0; i < values.Length; i++)
        {
            eventData.Add("Value" + (i + 1), values[i]);
        }
        AnalyticsEvent.Custom(eventName, eventData);
    }
}
