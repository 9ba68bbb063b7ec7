// Stand-in for the Flurry Android analytics plugin: prints each call and keeps the logged events.
using System;
using System.Collections.Generic;

public static class FlurryAndroid
{
	/// <summary>
	/// Every call so far, as printed, for the host and tests to read.
	/// </summary>
	public static readonly List<string> Log = new List<string>();

	public static void onStartSession(string apiKey, bool firstOption, bool secondOption)
	{
		Record("session started");
	}

	public static void logEvent(string eventName, bool isTimed)
	{
		Record("event " + eventName + (isTimed ? " (timed)" : ""));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Record("event " + eventName + Format(parameters) + (isTimed ? " (timed)" : ""));
	}

	public static void endTimedEvent(string eventName)
	{
		Record("end " + eventName);
	}

	public static void endTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
		Record("end " + eventName + Format(parameters));
	}

	public static void setUserID(string userId)
	{
		Record("user " + userId);
	}

	private static string Format(Dictionary<string, string> parameters)
	{
		var parts = new List<string>();
		foreach (var pair in parameters)
			parts.Add(pair.Key + "=" + pair.Value);
		return " {" + string.Join(", ", parts) + "}";
	}

	private static void Record(string entry)
	{
		Log.Add(entry);
		Console.WriteLine("[Flurry] " + entry);
	}
}
