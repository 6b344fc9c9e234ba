// Plain stand-in for Unity Analytics: each custom event is recorded in Sent for the host to read, nothing leaves the machine.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics
	{
		public static List<(string name, IDictionary<string, object> data)> Sent = new List<(string name, IDictionary<string, object> data)>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Sent.Add((customEventName, eventData));
			return AnalyticsResult.Ok;
		}
	}
}
