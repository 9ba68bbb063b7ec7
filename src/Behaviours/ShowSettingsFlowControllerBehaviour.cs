/*
 * Opens the settings menu bar when the click behaviour fires, and closes it again. Awake captures
 * the movement controller once the connection initializes, and it subscribes to clicks. A click
 * shows at most one menu bar instance and wires up its dismiss, replay-tutorial and force-firmware
 * events. Dismissing or replaying pushes the stored handling and acceleration scales to the
 * movement controller if it has arrived. DismissSettings then tears down the instance and raises
 * Ended.
 */
using UnityEngine;
using System;

namespace Behaviours {
  public class ShowSettingsFlowControllerBehaviour : MonoBehaviour {

    [SerializeField]
    private SendEventOnClickBehaviour _clickBehaviour;

    [SerializeField]
    private ShowRootWithMenuBarDismissBehaviour _menuBarPrefab;

    [SerializeField]
    private ConnectionControlBehaviour _connection;

    [SerializeField]
    private LockOrientationOnFirmwareUpdateBehaviour _lockOnFirmwareUpdate;

    [SerializeField]
    private PowerStateMonitorBehaviour _powerState;

    [SerializeField]
    private FirmwareUpdaterBehaviour _firmwareUpdater;

    public event EventHandler<EventArgs> ReplayTutorials;

    public event EventHandler<EventArgs> Ended;

    private ShowRootWithMenuBarDismissBehaviour _menuBarInstance;

    /// <summary>
    /// This stays null until the connection reports it is initialized, and the handlers that push
    /// settings skip it until then.
    /// </summary>
    private Drive.MovementController _movementController;

    private SettingsController _settings;

    #region MonoBehaviour

    private void Awake() {
      _settings = LazySingletonBehaviour<SettingsController>.Instance;
      _connection.Initialized += HandleMovementControllerAvailable;
      _clickBehaviour.Clicked += HandleClicked;
    }

    private void OnStart() {
      DismissSettings();
    }

    private void OnDestroy() {
      _clickBehaviour.Clicked -= HandleClicked;
      if (_connection != null) {
        _connection.Initialized -= HandleMovementControllerAvailable;
      }
    }

    #endregion

    #region Private methods

    private void HandleMovementControllerAvailable(object sender, Connection.ConnectionInitializedEventArgs e) {
      _movementController = e.MovementController;
    }

    private void HandleClicked(object sender, EventArgs e) {
      // The null check keeps repeated clicks from opening a second menu bar while one is already
      // shown.
      if (_menuBarInstance == null) {
        _menuBarInstance = _menuBarPrefab.Show();

        _menuBarInstance.ReadyToDismiss += HandleReadyToDismiss;
        _menuBarInstance.ReplayTutorials += HandleReplayTutorials;

        _menuBarInstance.ForceFirmwareInitiated += HandleForceFirmwareInitiated;
      }
    }

    private void HandleForceFirmwareInitiated(object sender, EventArgs e) {
      _powerState.StopAllCoroutines();
      _lockOnFirmwareUpdate.LockOrientation();
      _firmwareUpdater.ForceFirmwareUpdate();
    }

    private void HandleReplayTutorials(object sender, EventArgs e) {
      _settings.ResetTutorials();
      // Replay clears the tutorials and frees the orientation lock. It then pushes the current
      // scales so the movement controller matches the settings.
      _settings.LockedOrientation = LockOrientation.Free;

      if (_movementController != null) {
        _movementController.SetHandling(_settings.HandlingScale);
        _movementController.SetAcceleration(_settings.AccelerationScale);
      }

      // Dismissal runs first, so listeners receive Ended before ReplayTutorials.
      DismissSettings();

      if (ReplayTutorials != null) {
        ReplayTutorials(this, EventArgs.Empty);
      }
    }

    private void HandleReadyToDismiss(object sender, EventArgs e) {
      if (_movementController != null) {
        _movementController.SetHandling(_settings.HandlingScale);
        _movementController.SetAcceleration(_settings.AccelerationScale);
      }

      DismissSettings();
    }

    /// <summary>
    /// Ended is raised even when no menu bar is open. Clearing the instance lets the next click
    /// show a fresh one.
    /// </summary>
    private void DismissSettings() {
      if (_menuBarInstance != null) {
        _menuBarInstance.ReadyToDismiss -= HandleReadyToDismiss;
        _menuBarInstance.Dismiss();
        _menuBarInstance = null;
      }

      if (Ended != null) {
        Ended(this, EventArgs.Empty);
      }
    }
    #endregion
  }
}
