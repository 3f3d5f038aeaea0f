// Stand-in for Unity Analytics' AnalyticsEvent: events are written to the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class AnalyticsEvent
	{
		public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
		{
			string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value));
			Debug.Log("Analytics event " + customEventName + " {" + data + "}");
			return AnalyticsResult.Ok;
		}
	}
}
