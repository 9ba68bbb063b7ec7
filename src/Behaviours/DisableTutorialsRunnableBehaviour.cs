/*
 * Run clears ShouldPlayTutorials on the settings singleton cached in Awake, which stops the
 * backgrounding reset from resetting conditional presentations.
 */
using UnityEngine;

namespace Behaviours {

  public class DisableTutorialsRunnableBehaviour : AbstractRunnableBehaviour {
    
    private SettingsController _settings;

    void Awake () {
      _settings = LazySingletonBehaviour<SettingsController>.Instance;
    }

    public override void Run () {
      _settings.ShouldPlayTutorials = false;
    }
  }
}
