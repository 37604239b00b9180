// Stand-in for the analytics SDKs the game reports to (DWATT, GARLATOR, Flurry, AppsFlyer): each
// event is one Debug.Log line.
using System;
using UnityEngine;

/// <summary>DWATT analytics; also the type of PriveLio.Context.DWATT.</summary>
public class DWATTHelper
{
	public static void logEvent(string eventName, params object[] values)
	{
		Debug.Log("[DWATT] " + AnalyticsLine.Of(eventName, values));
	}

	public static void endStageEvent(bool isClear, int value)
	{
		Debug.Log("[DWATT] " + AnalyticsLine.Of("endStage", isClear, value));
	}
}

public static class GARLATORHelper
{
	public static void logEvent(string eventName, params object[] values)
	{
		Debug.Log("[GARLATOR] " + AnalyticsLine.Of(eventName, values));
	}
}

/// <summary>Formats "name: v1, v2, ...".</summary>
internal static class AnalyticsLine
{
	internal static string Of(string eventName, params object[] values)
	{
		if (values == null || values.Length == 0) return eventName;
		string[] parts = new string[values.Length];
		for (int i = 0; i < values.Length; i++) parts[i] = values[i] == null ? "null" : values[i].ToString();
		return eventName + ": " + string.Join(", ", parts);
	}
}

namespace PriveLio.Promotion
{
	public static class FlurryLogSender
	{
		public static void Log(string eventName)
		{
			Debug.Log("[Flurry] " + eventName);
		}
	}
}

namespace PriveLio
{
	/// <summary>Flurry analytics (PriveLio.Context.Flurry); the game sends through FlurryLogSender.</summary>
	public class FlurryHelper
	{
	}

	/// <summary>AppsFlyer attribution (PriveLio.Context.AppsFlyerHelper); the game calls nothing on it.</summary>
	public class AppsFlyerManager
	{
	}
}
