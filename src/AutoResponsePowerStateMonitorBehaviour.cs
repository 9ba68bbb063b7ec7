/*
 * Acts as a power-state monitor whose state comes from an Inspector field. After
 * EnablePowerStateNotifications starts a coroutine, the serialized battery state is copied into
 * PowerState every _delayBetweenNotifications seconds, and PowerStateUpdated fires with the old
 * and new values.
 */
using SpheroUnityPlugin;
using SpheroUnityPlugin.Internal.Power;
using UnityEngine;

public class AutoResponsePowerStateMonitorBehaviour : MonoBehaviour, IPowerStateMonitor
{
	[SerializeField]
	private BatteryState _batteryState;

	[SerializeField]
	private ushort _numberOfCharges;

	[SerializeField]
	private ushort _awakeTime;

	[SerializeField]
	private float _delayBetweenNotifications = 10f;

	[SerializeField]
	private bool _sendAutoResponses = true;

	[SerializeField]
	private float _delay = 0.1f;

	[SerializeField]
	private byte _version = 1;

	[SerializeField]
	private float _voltage = 3.7f;

	public BatteryState PowerState { get; set; }

	public BatteryState PreviousPowerState { get; set; }

	public event PowerStateUpdatedDelegate PowerStateUpdated;

	private void SendState()
	{
		// The previous value is captured before the overwrite so subscribers receive the
		// transition. If the field is unchanged, both values are equal.
		PreviousPowerState = PowerState;
		PowerState = _batteryState;
		if (this.PowerStateUpdated != null)
		{
			// The sender passed to handlers is null.
			this.PowerStateUpdated(null, PreviousPowerState, PowerState);
		}
	}

	public void EnablePowerStateNotifications()
	{
		// Each call starts another loop, so two calls without a stop deliver two notifications per
		// interval.
		StartCoroutine(BeginNotifications());
	}

	public void StopPowerStateNotifications()
	{
		// Stops every coroutine on this component, not only the notification loop.
		StopAllCoroutines();
	}

	private System.Collections.IEnumerator BeginNotifications()
	{
		while (true)
		{
			// The wait comes before the send, so the first notification arrives one full interval
			// after enabling, e.g. 10 seconds with the default.
			yield return new WaitForSeconds(_delayBetweenNotifications);
			SendState();
		}
	}
}
