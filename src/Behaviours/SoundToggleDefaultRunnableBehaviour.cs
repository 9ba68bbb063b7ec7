/*
 * Gives a toggle its starting state from the shared settings' sound flag, so the toggle opens
 * showing whether sound is on.
 */
using UnityEngine;

namespace Behaviours {

  public class SoundToggleDefaultRunnableBehaviour : AbstractToggleDefaultRunnable {

    public override bool GetDefaultState(ToggleClickBehaviour toggle) {
      SettingsController settings = LazySingletonBehaviour<SettingsController>.Instance;

      return settings.HasSound;
    }
  }
}
