// Stand-in for the engine's ad service (UnityEngine.Advertisements): nothing is shown; initialising makes
// it ready, and a shown ad is logged and reported to the caller as watched to the end. Written from what
// the game's scripts call.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}

	public class ShowOptions
	{
		/// <summary>Whether the game would be paused while the ad shows; nothing is shown here.</summary>
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
			Debug.Log("Advertisement.Initialize: " + appId + (testMode ? " (test mode)" : ""));
		}

		/// <summary>Ready once initialised.</summary>
		public static bool isReady(string zoneId) { return initialized; }

		/// <summary>Logs the ad and reports it as watched to the end; before initialising it fails.</summary>
		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("Advertisement.Show: " + (zoneId ?? "default") + " -> " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
