/*
 * Writes each analytics call to the Unity console through Debug.Log; parameters and the timed flag
 * are ignored, so only event names and user IDs appear.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoggingAnalyticLogger : IAnalyticLogger {

    public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed) {
		Debug.Log("LoggingAnalyticLogger - Logged Event: " + eventName);
	}

    public void EndTimedEvent(string eventName, Dictionary<string, string> parameters) {
		Debug.Log("LoggingAnalyticLogger - Ended Timed Event: " + eventName);
	}

	public void GotUserUUID(string id) {
		Debug.Log ("LoggingAnalyticLogger - Got User UUID: " + id);
	}
}
