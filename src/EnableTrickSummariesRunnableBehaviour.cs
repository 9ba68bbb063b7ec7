/*
 * Run sets ShouldPlayTrickSummaries to true on the settings singleton.
 */
using UnityEngine;

public class EnableTrickSummariesRunnableBehaviour : AbstractRunnableBehaviour {

  public override void Run () {
    LazySingletonBehaviour<SettingsController>.Instance.ShouldPlayTrickSummaries = true;
  }
}
