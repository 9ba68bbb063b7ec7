/*
 * Contract for analytics back ends: events with string parameters, timed-event ends and the user
 * ID.
 */
using System.Collections.Generic;

public interface IAnalyticLogger
{
    void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed);
    void EndTimedEvent(string eventName, Dictionary<string, string> parameters);
    void GotUserUUID(string id);
}
