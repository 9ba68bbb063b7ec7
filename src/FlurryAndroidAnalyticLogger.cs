/*
 * Forwards analytics calls to the FlurryAndroid plugin, opening a session in the constructor; a
 * null parameter dictionary selects the plugin overloads that take no parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryAndroidAnalyticLogger : IAnalyticLogger {

    const string kFlurryId = "YOUR_FLURRY_API_KEY";

	public FlurryAndroidAnalyticLogger() {

		FlurryAndroid.onStartSession (kFlurryId, false, false);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed) {
		// Null is what the parameterless AnalyticsControl overloads pass down.
		if(parameters == null) {
			FlurryAndroid.logEvent (eventName, timed);
		}
		else {
			FlurryAndroid.logEvent (eventName, parameters, timed);
		}
	}

	public void EndTimedEvent(string eventName, Dictionary<string, string> parameters) {

		if(parameters == null) {
			FlurryAndroid.endTimedEvent (eventName);
		}
		else {
			FlurryAndroid.endTimedEvent (eventName, parameters);
		}
	}

	public void GotUserUUID(string id) {
		FlurryAndroid.setUserID (id);
	}
}
