// Stand-in for the analytics plugin: its scene object (GoogleAnalyticsV3, with the app's bundle version)
// and the hit builders for events and screen views. Each hit is logged, not sent. Written from what the
// game's scripts call.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	/// <summary>The installed version, which the game compares with the server's current one.</summary>
	public string bundleVersion = "1.1.3";

	public void LogEvent(EventHitBuilder builder)
	{
		Debug.Log("Analytics event: " + builder.category + " / " + builder.action
			+ (builder.label != null ? " / " + builder.label : "")
			+ (builder.value.HasValue ? " / " + builder.value.Value : ""));
	}

	public void LogScreen(AppViewHitBuilder builder)
	{
		Debug.Log("Analytics screen: " + builder.screenName);
	}
}

public class EventHitBuilder
{
	internal string category;
	internal string action;
	internal string label;
	internal long? value;

	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
	public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}

public class AppViewHitBuilder
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName(string name) { screenName = name; return this; }
}
