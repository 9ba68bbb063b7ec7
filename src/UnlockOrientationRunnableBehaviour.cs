/*
 * A runnable whose Run call removes any forced lock on the shared device orientation behaviour,
 * which is fetched in Awake.
 */
using UnityEngine;

public class UnlockOrientationRunnableBehaviour : AbstractRunnableBehaviour {

  private DeviceOrientationBehaviour _orientation;

  #region MonoBehaviour

  private void Awake() {
    _orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
  }
  #endregion
  #region AbstractRunnableBehaviour overrides

  public override void Run() {
    _orientation.RemoveForceLock();
  }
  #endregion
}
