using UnityEngine;
using Gestures;
using Oval;
using Drive;

/// <summary>
/// ScriptableObject that creates an IGestureRunnable, this particularly creates
/// a CrazyRunnable.
/// </summary>
public class CrazyRunnableBehaviour : AbstractGestureRunnableBehvaiour {

	/// <summary>
	/// Holds the most recently built runnable; each build replaces it.
	/// </summary>
	CrazyRunnable _runnable;

	[Tooltip("Velocity will be clamped to this minimum velocity.")]
	[SerializeField]
	float _minVelocity = 5f;

	[Tooltip("Velocity will be clamped to this maximum velocity.")]
	[SerializeField]
	float _maxVelocity = 100f;

	[Tooltip("This is the amount of time it will go crazy if the velocity is minimum")]
	[SerializeField]
	float _minCrazyTime = 0.5f;

	[Tooltip("This is the amount of time it will go crazy if the velocity is maximum")]
	[SerializeField]
	float _maxCrazyTime = 2f;

	[SerializeField]
	float _rampUpMultiplier = 1.02f;

	/// <summary>
	/// Negative power; each update multiplies it by the ramp multiplier, making it more negative.
	/// </summary>
	[SerializeField]
	float _initialPwm = -1800;

	/// <summary>
	/// Lower bound for the ramped power, so it must be at or below _initialPwm.
	/// </summary>
	[SerializeField]
	int _pwmLimit = -40000;

	/// <summary>
	/// Sets the sound type.
	/// </summary>
	private void Start()
	{
		SoundType = SoundType.Crazy;
	}

	/// <summary>
	/// Builds the CrazyRunnable with the set parameters.
	/// </summary>
	/// <param name="messageQueue"></param>
	/// <param name="controller"></param>
	/// <returns></returns>
	public override IGestureRunnable BuildRunnable(OvalMessageQueue messageQueue, MovementController controller)
	{
		// Copies the inspector values at build time; later inspector changes do not reach a
		// runnable already built.
		_runnable = new CrazyRunnable() {OvalMessageQueue = messageQueue, MovementController = controller,
		MinCrazyTime = _minCrazyTime, MaxCrazyTime = _maxCrazyTime, MinVelocity = _minVelocity, MaxVelocity = _maxVelocity, 
		InitialPwm = _initialPwm, RampUpMultiplier = _rampUpMultiplier, PwmLimit = _pwmLimit};

		// Forwards the runnable's events through the inherited methods so listeners of this
		// behaviour receive them.
		_runnable.GestureStarted += new System.EventHandler<GestureBehaviourEventArgs>(HandleGestureStarted);
		_runnable.GestureEnded += new System.EventHandler<GestureBehaviourEventArgs>(HandleGestureEnded);

		return _runnable;
	}

	/// <summary>
	/// Simply routes the event to the one inherited. This was
	/// done to allow some more flexibility in the future.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleGestureEnded(object sender, GestureBehaviourEventArgs e)
	{
		OnGestureEnded(e);
	}

	/// <summary>
	/// Simply routes the event to the one inherited. This was
	/// done to allow some more flexibility in the future.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void HandleGestureStarted(object sender, GestureBehaviourEventArgs e)
	{
		OnGestureStarted(e);
	}
}
