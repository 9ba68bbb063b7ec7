/*
 * A Unity component that builds a SpinRunnable from its inspector settings and wires it to the
 * drag behaviour. Drag position deltas go to EvaluateModification. The runnable's start and end
 * events are re-raised through the base class, and VelocityRatioCalculated is passed on to this
 * component's subscribers. OnDestroy detaches the handlers on the runnable.
 */
using UnityEngine;
using System;
using Gestures;
using Drive;
using Oval;

public class SpinRunnableBehaviour : AbstractGestureRunnableBehvaiour
{
	[SerializeField]
	private DragTouchBehaviour
		_dragBehaviour;

	[SerializeField]
	[Tooltip("This is the direction the spin will go.")]
	private SpinDirection
		_spinDirection;

	[SerializeField]
	[Tooltip("Velocity will be clamped to this minimum velocity.")]
	private float
		_minVelocity = 5f;

	[SerializeField]
	[Tooltip("Velocity will be clamped to this maximum velocity.")]
	private float
		_maxVelocity = 100f;

	[SerializeField]
	[Tooltip("This is the amount of time it will spin if the velocity is minimum")]
	private float
		_minSpinTime = .5f;

	[SerializeField]
	[Tooltip("This is the amount of time it will spin if the velocity is maximum")]
	private float
		_maxSpinTime = 2f;

	private SpinRunnable
		_spinRunnable;
	public SpinRunnable SpinRunnable {
		get {
			return _spinRunnable;
		}
	}
	public event EventHandler<SpinGestureEventArgs> VelocityRatioCalculated;

	/// <summary>
	/// SoundType is set on the base class so that this runnable reports itself as a spin.
	/// </summary>
	private void Start()
	{
		this.SoundType = SoundType.Spin;
	}

	public override IGestureRunnable BuildRunnable(OvalMessageQueue messenger, MovementController controller)
	{
		// The inspector values are copied when the runnable is built, so later edits to these
		// fields do not reach an existing runnable.
		_spinRunnable = new SpinRunnable(_spinDirection) {
			OvalMessageQueue = messenger,
			MovementController = controller,
			MinVelocity = _minVelocity,
			MaxVelocity = _maxVelocity,
			MinSpinTime = _minSpinTime,
			MaxSpinTime = _maxSpinTime
		};
		_dragBehaviour.PositionChanged += HandlePositionChanged;
		_spinRunnable.GestureStarted += HandleGestureStarted;
		_spinRunnable.GestureEnded += HandleGestureEnded;
		_spinRunnable.VelocityRatioCalculated += HandleVelocityRatioCalculated;
		return _spinRunnable;
	}
	
	void HandleGestureStarted (object sender, GestureBehaviourEventArgs e)
	{
		this.OnGestureStarted(e);
	}

	void HandleGestureEnded (object sender, GestureBehaviourEventArgs e)
	{
		this.OnGestureEnded(e);
	}
	void HandleVelocityRatioCalculated (object sender, SpinGestureEventArgs e)
	{
		// The original sender, the runnable, is forwarded rather than this component.
		if (VelocityRatioCalculated != null)
			VelocityRatioCalculated(sender, e);
	}

	void HandlePositionChanged (object sender, PositionEventArgs e)
	{
		_spinRunnable.EvaluateModification(e.Delta);
	}

	private void OnDestroy()
	{
		// The check is needed because _spinRunnable stays null if BuildRunnable never ran.
		if (_spinRunnable != null) {
			_spinRunnable.GestureStarted -= HandleGestureStarted;
			_spinRunnable.GestureEnded -= HandleGestureEnded;
			_spinRunnable.VelocityRatioCalculated -= HandleVelocityRatioCalculated;
		}
	}



}
