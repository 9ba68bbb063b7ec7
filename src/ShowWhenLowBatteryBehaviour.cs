/*
 * Shows its own GameObject only while the battery state is Low. Start applies the monitor's
 * current state, and both low and okay events reapply the state they carry.
 */
using UnityEngine;

using SpheroUnityPlugin.Internal.Power;

public class ShowWhenLowBatteryBehaviour : MonoBehaviour {

  [SerializeField]
  private PowerStateMonitorBehaviour _powerMonitor;

  #region MonoBehaviour

  private void Awake() {
    // Subscriptions live from Awake to OnDestroy, not enable to disable, so events still arrive
    // while the object is hidden and can show it again.
    _powerMonitor.BatteryVoltageIsLow += HandleBatteryEvent;
    _powerMonitor.BatteryVoltageIsOkay += HandleBatteryEvent;
  }

  private void Start() {
    SetActiveByState(_powerMonitor.PowerState);
  }

  private void OnDestroy() {
    if(_powerMonitor != null) {
      _powerMonitor.BatteryVoltageIsLow -= HandleBatteryEvent;
      _powerMonitor.BatteryVoltageIsOkay -= HandleBatteryEvent;
    }
  }
  #endregion

  #region Private methods

  private void HandleBatteryEvent(object sender, PowerStateUpdatedEventArgs e) {
    SetActiveByState(e.PowerState);
  }

  private void SetActiveByState(BatteryState state) {
    // Every state other than Low hides the object.
    gameObject.SetActive(state == BatteryState.Low);
  }
  #endregion
}
