/*
 * Builds a SwitchRunnable with the given queue and controller, and relays its start and end events
 * through the base class's OnGestureStarted and OnGestureEnded.
 */
using UnityEngine;
using Gestures;
using Drive;
using Oval;

public class SwitchRunnableBehaviour : AbstractGestureRunnableBehvaiour
{
	private void Start ()
	{
		this.SoundType = SoundType.Switch;
	}
	/// <summary>
	/// Each call creates a fresh runnable with its own started flag.
	/// </summary>
	public override IGestureRunnable BuildRunnable(OvalMessageQueue messenger, MovementController controller) {
		SwitchRunnable
			runnable = new SwitchRunnable() {
				OvalMessageQueue = messenger,
				MovementController = controller
			};
		runnable.GestureStarted += HandleGestureStarted;
		runnable.GestureEnded += HandleGestureEnded;
		return runnable;
	}

	void HandleGestureEnded (object sender, GestureBehaviourEventArgs e)
	{
		this.OnGestureEnded(e);
	}

	void HandleGestureStarted (object sender, GestureBehaviourEventArgs e)
	{
		this.OnGestureStarted(e);
	}
}
