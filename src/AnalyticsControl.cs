using UnityEngine;
using System.Collections.Generic;

public class AnalyticsControl : LazySingletonBehaviour<AnalyticsControl> {

	public AnalyticsControl() {

		Loggers = new List<IAnalyticLogger>();

#if UNITY_ANDROID
		FlurryAndroidAnalyticLogger flurryLogger = new FlurryAndroidAnalyticLogger();
		Loggers.Add(flurryLogger);
#endif

	}

	public void GotUniqueUserID(string id) {
		foreach(IAnalyticLogger l in Loggers) {
			l.GotUserUUID(id);
		}
	}

    public void Log(string eventName, bool timed = false) {

        foreach (IAnalyticLogger l in Loggers) {
            l.LogEvent(eventName, null, timed);
        }
    }

	public void Log(string eventName, Dictionary<string, string> parameters, bool timed = false) {

		foreach(IAnalyticLogger l in Loggers) {
			l.LogEvent(eventName, parameters, timed);
		}
	}
    
    public void EndTimedEvent(string eventName) {
        foreach(IAnalyticLogger l in Loggers) {
            l.EndTimedEvent(eventName, null);
        }
    }

	public void EndTimedEvent(string eventName, Dictionary<string, string> parameters) {
		foreach(IAnalyticLogger l in Loggers) {
			l.EndTimedEvent(eventName, parameters);
		}
	}

	List<IAnalyticLogger> Loggers;
}
