/*
 * Run sends a TrickModeStarted analytics event carrying whether the rotate-phone presentation has
 * played and the last good device orientation, then writes a debug line; both singletons are
 * cached in Awake, so Run must come after it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Behaviours {
  public class LogTrickModeStartedRunnableBehaviour : AbstractRunnableBehaviour {

    [SerializeField]
    private PresentationBehaviour _rotatePhonePresentation;

    private AnalyticsControl _analytics;
    private DeviceOrientationBehaviour _orientation;

    void Awake () {
      _analytics = LazySingletonBehaviour<AnalyticsControl>.Instance;
      _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
    }

    public override void Run () {
      Dictionary <string, string> properties = new Dictionary<string, string> ();

      // Both values go in as their ToString text, for example "True" or "LandscapeLeft".
      properties.Add ("rotate phone tutorial played", _rotatePhonePresentation.HasPlayed.ToString ());
      properties.Add ("orientation", _orientation.LastGoodOrientation.ToString ());

      _analytics.Log ("TrickModeStarted", properties, false);

      DebugLogManager.Log ("LogTrickModeStartedRunnableBehaviour+Run: logged: " + properties,
                           DebugLogManager.LogLevel.Info);
    }
  }
}
