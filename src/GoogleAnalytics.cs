using UnityEngine;

namespace GoogleAnalyticsHandler
{
	/// <summary>
	/// The game's analytics wrapper: hands each hit to the analytics plugin's GoogleAnalyticsV3 object
	/// in the scene (nothing is sent while there is none).
	/// </summary>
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
