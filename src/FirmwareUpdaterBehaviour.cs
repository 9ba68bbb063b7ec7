using System;
using System.Collections;
using FirmwareUpdating;
using SpheroUnityPlugin;
using UnityEngine;

/// <summary>
/// Checks each connected robot's firmware against the version the game carries and updates it
/// when it differs; reports the good firmware, the update's progress or its failure.
/// </summary>
public class FirmwareUpdaterBehaviour : MonoBehaviour, IFirmwareUpdater, IFirmwareUpdateMonitor
{
	[SerializeField]
	private ConnectionStateMonitorBehaviour _stateMonitor;

	/// <summary>
	/// The firmware version the game carries.
	/// </summary>
	[SerializeField]
	private string _firmwareVersion;

	/// <summary>
	/// Seconds an update takes from start to finish.
	/// </summary>
	[SerializeField]
	private float _updateDuration = 10f;

	private Ollie _ollie;

	public event EventHandler<FirmwareUpdateErrorEventArgs> FirmwareUpdateError;
	public event EventHandler<FirmwareUpdateProgressEventArgs> FirmwareUpdateProgressChanged;
	public event EventHandler<FirmwareIsGoodEventArgs> FirmwareIsGood;
	public event EventHandler<EventArgs> FirmwareUpdateStarted;
	public event EventHandler<EventArgs> UnableToUpdateFirmware;

	void Awake()
	{
		_stateMonitor.RobotConnected += HandleRobotConnected;
		_stateMonitor.RobotDisconnected += HandleRobotDisconnected;
	}

	void OnDestroy()
	{
		if (_stateMonitor != null)
		{
			_stateMonitor.RobotConnected -= HandleRobotConnected;
			_stateMonitor.RobotDisconnected -= HandleRobotDisconnected;
		}
	}

	/// <summary>
	/// The robot has one update, so every updater behaviour (the persistent one and the scene's)
	/// runs and reports it.
	/// </summary>
	public void ForceFirmwareUpdate()
	{
		foreach (FirmwareUpdaterBehaviour updater in FindObjectsOfType<FirmwareUpdaterBehaviour>())
		{
			updater.Force();
		}
	}

	private void Force()
	{
		if (_ollie == null)
		{
			if (UnableToUpdateFirmware != null)
			{
				UnableToUpdateFirmware(this, EventArgs.Empty);
			}
			return;
		}
		StopAllCoroutines();
		StartCoroutine(UpdateFirmware());
	}

	private void HandleRobotConnected(object sender, RobotConnectionEventArgs e)
	{
		_ollie = e.Ollie;
		StopAllCoroutines();
		StartCoroutine(CheckFirmware());
	}

	/// <summary>
	/// An update running when the robot is lost then fails.
	/// </summary>
	private void HandleRobotDisconnected(object sender, RobotConnectionEventArgs e)
	{
		_ollie = null;
	}

	/// <summary>
	/// Waits a frame, so every listener of the connection has seen the robot first.
	/// </summary>
	private IEnumerator CheckFirmware()
	{
		yield return null;
		if (_ollie == null)
		{
			yield break;
		}
		if (_ollie.ConfigurationControl.FirmwareVersion.ToString() == _firmwareVersion)
		{
			SendFirmwareIsGood();
		}
		else
		{
			StartCoroutine(UpdateFirmware());
		}
	}

	private IEnumerator UpdateFirmware()
	{
		if (FirmwareUpdateStarted != null)
		{
			FirmwareUpdateStarted(this, EventArgs.Empty);
		}
		float elapsed = 0f;
		while (true)
		{
			if (_ollie == null)
			{
				if (FirmwareUpdateError != null)
				{
					FirmwareUpdateError(this, new FirmwareUpdateErrorEventArgs { Message = "The robot disconnected during the update." });
				}
				yield break;
			}
			float progress = elapsed >= _updateDuration ? 1f : elapsed / _updateDuration;
			if (FirmwareUpdateProgressChanged != null)
			{
				FirmwareUpdateProgressChanged(this, new FirmwareUpdateProgressEventArgs { Progress = progress });
			}
			if (progress >= 1f)
			{
				break;
			}
			yield return null;
			elapsed += Time.deltaTime;
		}
		_ollie.ConfigurationControl.UpdateFirmware(_firmwareVersion);
		SendFirmwareIsGood();
	}

	private void SendFirmwareIsGood()
	{
		if (FirmwareIsGood != null)
		{
			FirmwareIsGood(this, new FirmwareIsGoodEventArgs());
		}
	}
}
