/*
 * Polls the plugin for the Bluetooth adapter state and republishes each answer as
 * BluetoothStateChanged. Start assumes the adapter is on and announces that at once, then
 * schedules a first request after 0.5 seconds. Each request schedules the next after
 * _bluetoothStatusPollingDelay seconds, so polling is a self-renewing chain of one-shot
 * coroutines. Backgrounding stops the chain, and either return from background restarts it.
 * Answers arrive through the plugin's static event, and each one raises BluetoothStateChanged even
 * if the state has not changed.
 */
using Connection;
using Connection.AppLifecycleMonitor;
using System;
using System.Collections;
using UnityEngine;

public class BluetoothStateMonitorBehaviour : MonoBehaviour, IBluetoothStateMonitor
{
	[SerializeField]
	private AppLifecycleStateMonitorBehaviour _lifecycleStateMonitor;

	private Coroutine _requestAfterDelay;

	[SerializeField]
	private float _bluetoothStatusPollingDelay = 5f;

	private bool IsAdapterEnabled { get; set; }

	public event EventHandler<BluetoothStateEventArgs> BluetoothStateChanged;

	private void Awake()
	{
		_lifecycleStateMonitor.UnBackgrounded += HandleUnBackgrounded;
		_lifecycleStateMonitor.ManuallyUnBackgrounded += HandleManuallyUnBackgrounded;
		_lifecycleStateMonitor.Backgrounded += LifecycleStateMonitor_Backgrounded;
	}

	private void Start()
	{
		SpheroUnityPlugin.BluetoothStateMonitor.BluetoothStateReceived += BluetoothStateMonitor_BluetoothStateReceived;
		// Listeners start from an enabled state before any real answer has arrived.
		IsAdapterEnabled = true;
		SendStateEvent();
		StartRequestLoop(0.5f);
	}

	private void LifecycleStateMonitor_Backgrounded(object sender, System.EventArgs e)
	{
		StopRequestLoop();
	}

	private void HandleManuallyUnBackgrounded(object sender, System.EventArgs e)
	{
		StartRequestLoop(0.5f);
	}

	private void HandleUnBackgrounded(object sender, System.EventArgs e)
	{
		StartRequestLoop(0.5f);
	}

	private void StartRequestLoop(float pollTime)
	{
		// Only the latest coroutine handle is kept, so an earlier loop is stopped first.
		StopRequestLoop();
		// The handle is stored so StopRequestLoop can cancel the pending wait.
		_requestAfterDelay = StartCoroutine(RequestStateAfterDelay(pollTime));
	}

	private void StopRequestLoop()
	{
		if (_requestAfterDelay != null)
		{
			StopCoroutine(_requestAfterDelay);
		}
	}

	private void BluetoothStateMonitor_BluetoothStateReceived(SpheroUnityPlugin.BluetoothState bluetoothState)
	{
		// Every state other than Powered_On is reported as disabled.
		ChangeState(bluetoothState == SpheroUnityPlugin.BluetoothState.Powered_On);
	}

	private IEnumerator RequestStateAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		RequestState();
	}

	private void RequestState()
	{
		SpheroUnityPlugin.BluetoothStateMonitor.RequestBluetoothState();
		// The next cycle is scheduled here, replacing the stored handle with a new wait.
		StartRequestLoop(_bluetoothStatusPollingDelay);
	}

	private void ChangeState(bool state)
	{
		IsAdapterEnabled = state;
		SendStateEvent();
	}

	private void SendStateEvent()
	{
		if (this.BluetoothStateChanged != null)
		{
			this.BluetoothStateChanged(this, new BluetoothStateEventArgs
			{
				IsAdapterEnabled = IsAdapterEnabled
			});
		}
	}

	private void OnDestroy()
	{
		StopRequestLoop();
		// The plugin event is static, so it would keep calling this destroyed component if left
		// subscribed.
		SpheroUnityPlugin.BluetoothStateMonitor.BluetoothStateReceived -= BluetoothStateMonitor_BluetoothStateReceived;
		if (_lifecycleStateMonitor != null)
		{
			_lifecycleStateMonitor.UnBackgrounded -= HandleUnBackgrounded;
			_lifecycleStateMonitor.ManuallyUnBackgrounded -= HandleManuallyUnBackgrounded;
			_lifecycleStateMonitor.Backgrounded -= LifecycleStateMonitor_Backgrounded;
		}
	}
}
