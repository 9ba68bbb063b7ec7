/*
 * Run writes a debug line and then ends the analytics timed event named by the started runnable's
 * shared KEY, so both must use the same string.
 */
namespace Behaviours {
  public class LogTutorialsEndedRunnableBehaviour : AbstractRunnableBehaviour {

  	public override void Run () {
      DebugLogManager.Log ("LogTutorialsEndedRunnableBehaviour+Run:logging tutorials ended",
                           DebugLogManager.LogLevel.Info);
      AnalyticsControl analytics = LazySingletonBehaviour<AnalyticsControl>.Instance;
      analytics.EndTimedEvent (LogTutorialStartedRunnableBehaviour.KEY);
  	}
  }
}
