// The game's analytics wrapper: static calls that hand each hit to the analytics plugin's
// GoogleAnalyticsV3 object in the scene (nothing is sent while there is none).
using UnityEngine;

namespace GoogleAnalyticsHandler
{
	public static class GoogleAnalytics
	{
		public static void LogEvent(EventHitBuilder Builder)
		{
			GoogleAnalyticsV3 analytics = Object.FindObjectOfType<GoogleAnalyticsV3>();
			if (analytics != null)
			{
				analytics.LogEvent(Builder);
			}
		}

		public static void LogScreen(AppViewHitBuilder Builder)
		{
			GoogleAnalyticsV3 analytics = Object.FindObjectOfType<GoogleAnalyticsV3>();
			if (analytics != null)
			{
				analytics.LogScreen(Builder);
			}
		}
	}
}
