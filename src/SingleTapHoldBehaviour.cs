/*
 * Configures a SingleTapHoldGesture with the serialized hold delay and a fixed 0.3 tap tolerance.
 * It keeps the gesture in a public property so the gesture area can hand it to its controller.
 */
using UnityEngine;
using Gestures;

public class SingleTapHoldBehaviour : AbstractGestureBehaviour
{
	[SerializeField] private float _triggerHoldTime = 0.1f;
	
	public SingleTapHoldGesture SingleTapHoldGesture { get; private set; }

	protected override IGesture GetConfiguredGesture (IGestureRunnable runnable)
	{
		SingleTapHoldGesture = new SingleTapHoldGesture(runnable)
		{
			TapHoldDelay = _triggerHoldTime,
			TapIntervalTolerance = 0.3f
		};
		
		return SingleTapHoldGesture;
	}
}
