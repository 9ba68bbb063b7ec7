/*
 * Plays audio for robot connection and battery events. Awake subscribes to connection-state,
 * connection-control, firmware-progress and battery events. OnDestroy removes each subscription
 * whose source still exists. A connecting clip plays on its own source, which stops on a new
 * connect, a disconnect, control initialization, or the first firmware progress report. Low and
 * critical battery warnings repeat the battery clip every two seconds, two and five times
 * respectively.
 */
using UnityEngine;
using System.Collections;

public class ConnectionSounds : MonoBehaviour {

  #region Editor assigned

  [SerializeField]
  private ConnectionStateMonitorBehaviour _connectionState;

  [SerializeField]
  private BluetoothStateMonitorBehaviour _bluetoothState;

  [SerializeField]
  private PowerStateMonitorBehaviour _powerState;

  [SerializeField]
  private ConnectionControlBehaviour _connectionControl;

  /// <summary>
  /// This is not editor assigned; Awake fetches it from the connection control singleton.
  /// </summary>
  private FirmwareUpdating.IFirmwareUpdateMonitor _firmwareUpdater;

  [SerializeField]
  AudioClip m_connectedSound = null;

  [SerializeField]
  private AudioClip m_connectingSound = null;

  [SerializeField]
  private AudioClip m_disconnectedSound = null;

  [SerializeField]
  AudioClip m_lowBatterySound = null;
  #endregion

  /// <summary>
  /// Source for the connecting clip, kept so later events can stop it.
  /// </summary>
  private AudioSource m_connectingAudioSource = null;
  private AudioSource m_lowBatteryAudioSource = null;

  /// <summary>
  /// Number of battery clips still to play. Every running LowBatteryLoop shares this one count.
  /// </summary>
  private int m_lowBatteryRepeats = 0;

  #region MonoBehaviour

  private void Awake() {
    _firmwareUpdater = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;

    _connectionState.RobotConnecting += HandleRobotConnecting;
    _connectionState.RobotDisconnected += HandleRobotDisconnected;
    _connectionControl.Initialized += HandleConnectionControlInitialized;

    _firmwareUpdater.FirmwareUpdateProgressChanged += HandleFirmwareUpdateProgressChanged;

    _powerState.BatteryVoltageIsLow += HandleBatteryVoltageIsLow;
    _powerState.BatteryVoltageIsCritical += HandleBatteryVoltageIsCritical;
  }

  private void OnDestroy() {
    if(_connectionState != null) {
      _connectionState.RobotConnecting -= HandleRobotConnecting;
      _connectionState.RobotDisconnected -= HandleRobotDisconnected;
    }
    if(_connectionControl != null) {
      _connectionControl.Initialized -= HandleConnectionControlInitialized;
    }
    if(_powerState != null) {
      _powerState.BatteryVoltageIsLow -= HandleBatteryVoltageIsLow;
      _powerState.BatteryVoltageIsCritical -= HandleBatteryVoltageIsCritical;
    }

    if(_firmwareUpdater != null) {
      _firmwareUpdater.FirmwareUpdateProgressChanged -= HandleFirmwareUpdateProgressChanged;
    }
  }
  #endregion

  #region Private methods

  private void HandleConnectionControlInitialized(object sender, System.EventArgs e) {
    StopConnectingAudio();

    if(m_connectedSound != null) {
      LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(m_connectedSound);
    }
  }

  private void HandleBatteryVoltageIsCritical(object sender, PowerStateUpdatedEventArgs e) {
    // Because the count is shared, a new warning also resets the count of a loop that is already
    // running. Each running loop decrements it, so overlapping loops use it up faster.
    m_lowBatteryRepeats = 5;
    PlayLowBattery();
  }

  private void HandleBatteryVoltageIsLow(object sender, PowerStateUpdatedEventArgs e) {
    m_lowBatteryRepeats = 2;
    PlayLowBattery();
  }

  private void PlayLowBattery() {
    StartCoroutine(LowBatteryLoop());
  }

  public IEnumerator LowBatteryLoop() {
    // A low warning sets 2, so the clip plays at about 0s and 2s. The loop then exits after the
    // second wait, near 4s.
    while(m_lowBatteryRepeats > 0) {
      LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(m_lowBatterySound);
      yield return new WaitForSeconds(2.0f);
      m_lowBatteryRepeats--;
    }
  }

  private void HandleRobotConnecting(object sender, System.EventArgs e) {
    StopConnectingAudio();

    if(m_connectingSound != null) {
      // The returned source is kept so that initialization, disconnection or firmware progress can
      // stop it.
      m_connectingAudioSource = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_connectingSound, 1.0f, 1.0f, true);
    }
  }

  private void HandleRobotDisconnected(object sender, System.EventArgs e) {
    StopConnectingAudio();

    if (m_disconnectedSound != null) {
      LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_disconnectedSound);
    }
  }

  private void HandleFirmwareUpdateProgressChanged(object sender, FirmwareUpdateProgressEventArgs e) {
    // This only acts while a connecting source is held. It then unsubscribes, so later progress
    // reports do nothing.
    if(m_connectingAudioSource != null) {
      StopConnectingAudio();
      _firmwareUpdater.FirmwareUpdateProgressChanged -= HandleFirmwareUpdateProgressChanged;
    }
  }

  private void StopConnectingAudio() {
    if (m_connectingAudioSource != null) {
      m_connectingAudioSource.Stop();
      Object.Destroy(m_connectingAudioSource);
    }
  }

  #endregion
}
