/*
 * Relays aim start and end events from the serialized one-touch aim component to this component's
 * own subscribers, with this component as sender. Awake subscribes and OnDestroy unsubscribes. The
 * public Send methods let other code raise the same events directly, without the source component.
 */
using System;
using UnityEngine;

public class AimEventListenerBehaviour : MonoBehaviour
{
	[SerializeField]
	private AimOllieOneTouchBehaviour _oneTouchBehaviour;

	public event EventHandler<AimEventArgs> AimStarted;
	public event EventHandler<AimEventArgs> AimEnded;

	private void Awake ()
	{
		// Without a serialized source, the events fire only through the public Send methods.
		if (_oneTouchBehaviour != null)
		{
			_oneTouchBehaviour.AimStarted += HandleAimStarted;
			_oneTouchBehaviour.AimEnded += HandleAimEnded;
		}
	}

	private void OnDestroy ()
	{
		if (_oneTouchBehaviour != null)
		{
			_oneTouchBehaviour.AimStarted -= HandleAimStarted;
			_oneTouchBehaviour.AimEnded -= HandleAimEnded;
		}
	}

	private void HandleAimEnded (object sender, AimEventArgs e)
	{
		SendAimEndedEvent (e);
	}

	public void SendAimEndedEvent (AimEventArgs e)
	{
		if (AimEnded != null)
		{
			AimEnded (this, e);
		}
	}

	private void HandleAimStarted (object sender, AimEventArgs e)
	{
		SendAimStartedEvent (e);
	}

	public void SendAimStartedEvent (AimEventArgs e)
	{
		if (AimStarted != null)
		{
			AimStarted (this, e);
		}
	}
}
