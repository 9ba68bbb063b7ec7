/*
 * Run logs the shared key to analytics with true when the analytics singleton exists; the ended
 * runnable closes the timed event under the same key.
 */
namespace Behaviours {
  public class LogTutorialStartedRunnableBehaviour : AbstractRunnableBehaviour {
    
    public static string KEY = "tutorials playing";

    public override void Run () {
      AnalyticsControl analytics = LazySingletonBehaviour<AnalyticsControl>.Instance;
      if (analytics != null) {
        DebugLogManager.Log ("LogTutorialStartedRunnableBehaviour+Run: logging tutorials started",
                             DebugLogManager.LogLevel.Info);
        analytics.Log (KEY, true);
      }
    }
	}
}
