/*
 * Waits for the connection control to report initialization, then keeps that connection's message
 * queue and, when one is supplied, its gyro notifier. Each gyro-limit report from the notifier is
 * raised again as GyroLimitExceeded with the axis mask, and then an aim-needed notification string
 * is sent through the queue. OnDestroy removes both subscriptions.
 */
using System;
using UnityEngine;
using SpheroUnityPlugin;
using SpheroUnityPlugin.AsyncMessages;

public class AimNeededNotificationBehaviour : MonoBehaviour
{
	[SerializeField]
	private ConnectionControlBehaviour _connectionControl;

	private Oval.OvalMessageQueue _ovalMessageQueue;
	private IGyroNotifier _gyroNotifier;

	public event EventHandler<GyroLimitExceededEventArgs> GyroLimitExceeded;

	private void Awake ()
	{
		// Awake dereferences _connectionControl without a check, so it must be assigned in the
		// inspector.
		_connectionControl.Initialized += HandleConnectionInitialized;
	}

	private void HandleConnectionInitialized (object sender, Connection.ConnectionInitializedEventArgs e)
	{
		_ovalMessageQueue = e.MessageQueue;
		if (e.GyroNotifier != null)
		{
			_gyroNotifier = e.GyroNotifier;
			_gyroNotifier.GyroLimitExceeded += HandleSpheroNeedsCalibratedEvent;
		}
	}

	private void OnDestroy ()
	{
		if (_gyroNotifier != null)
		{
			_gyroNotifier.GyroLimitExceeded -= HandleSpheroNeedsCalibratedEvent;
		}
		if (_connectionControl != null)
		{
			_connectionControl.Initialized -= HandleConnectionInitialized;
		}
	}

	public void SendAimNeededEvent (GyroLimitExceededMessage.GyroAxisLimitExceededMask axisMask)
	{
		if (GyroLimitExceeded != null)
		{
			// The sender is this component; the robot reported by the notifier is not passed on.
			GyroLimitExceeded (this, new GyroLimitExceededEventArgs {GyroLimitExceededMask = axisMask});
		}
	}

	private void HandleSpheroNeedsCalibratedEvent (IRobot robot, GyroLimitExceededMessage.GyroAxisLimitExceededMask axisMask)
	{
		SendAimNeededEvent (axisMask);
		// The queue was taken from the same initialization event that subscribed this handler, so
		// it is assigned before this handler can run.
		_ovalMessageQueue.SendOval (Oval.OvalHelper.GetAimNeededNotificationString ());
	}
}

[Serializable]
public sealed class GyroLimitExceededEventArgs : EventArgs
{
	public GyroLimitExceededEventArgs()
	{
	}

	public GyroLimitExceededMessage.GyroAxisLimitExceededMask GyroLimitExceededMask
	{
		get;
		set;
	}
}
