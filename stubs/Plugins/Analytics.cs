// Stand-in for the analytics plug-in: every hit is printed.
using UnityEngine;

public static class AnalyticsAndroid
{
	public static void InitializeTracker(string trackingId) { Debug.Log("Analytics: InitializeTracker " + trackingId); }

	public static void ScreenViewHit(string screenName) { Debug.Log("Analytics: ScreenViewHit " + screenName); }

	public static void EvenTracking(string category, string action, string label)
	{
		Debug.Log("Analytics: EvenTracking " + category + " " + action + " " + label);
	}
}
