using UnityEngine;
using Gestures;

/// <summary>
/// Behaviour that creates a DoubleTapRunnable, tells you when a double tap
/// has occured.
/// </summary>
public class DoubleTapBehaviour : AbstractGestureBehaviour {

	/// <summary>
	/// Seconds allowed between taps; passed to the gesture as its tap interval tolerance.
	/// </summary>
	[SerializeField]
	float _removeTouchDelay = 0.3f;

	/// <summary>
	/// Builds a DoubleTapRunnable.
	/// </summary>
	/// <param name="runnable"></param>
	/// <returns></returns>
	protected override IGesture GetConfiguredGesture(IGestureRunnable runnable)
	{
		// Every build makes a new gesture with its own tap count, so taps are not shared between
		// builds.
		return new DoubleTapGesture(runnable)
		{
			TapIntervalTolerence = _removeTouchDelay
		};
	}
}
