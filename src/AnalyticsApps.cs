/*
 * Enumerates the two analytics apps a caller can choose between.
 */
using UnityEngine;

public enum AnalyticsApps
{
	AMAZON,
	GOOGLE_PLAY
}
