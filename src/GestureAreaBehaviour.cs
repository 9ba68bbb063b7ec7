/*
 * Routes touch input from a drag behaviour into a GestureController and re-raises gesture events
 * to its own listeners. Awake wires up each configured gesture behaviour, the connection control
 * and the drag behaviour. It then builds a controller on a do-nothing drive strategy, so gestures
 * can be evaluated before any connection exists. When the connection reports it is initialized,
 * the controller is rebuilt from the same gesture behaviours with the real message queue and
 * movement controller. One enabled flag gates touch forwarding, the touch-area events and
 * per-frame updates. OnDestroy undoes the subscriptions and ends any running gestures.
 */
using UnityEngine;
using System;
using Gestures;
using Drive;
using Oval;
using Connection;

public class GestureAreaBehaviour : MonoBehaviour
{
	/// <summary>
	/// Each Initialize call makes a new instance, so it always holds the most recently built set of
	/// gestures.
	/// </summary>
	private GestureController _gestureController;
	
	[SerializeField] private DragTouchBehaviour _dragBehaviour;
	[SerializeField] private AbstractGestureBehaviour[] _gestures;
	[SerializeField] private SingleTapHoldBehaviour _singleTapHold;
	[SerializeField] private ConnectionControlBehaviour _connectionControl;
	
	/// <summary>
	/// While this is false, touches, position changes and Update are not passed to the controller,
	/// and the touch-area events are not raised.
	/// </summary>
	private bool _gesturesEnabled = true;

	public event EventHandler<GestureBehaviourEventArgs> GestureBehaviourStarted;
	public event EventHandler<GestureBehaviourEventArgs> GestureBehaviourEnded;
	public event EventHandler<SpinGestureEventArgs> VelocityRatioCalculated;
	public event EventHandler<EventArgs> GestureAreaTouchesStarted;
	public event EventHandler<EventArgs> GestureAreaTouchesEnded;

	private void Awake()
	{
		foreach(var gesture in _gestures)
		{
			gesture.GestureStarted += HandleGestureStarted;
			gesture.GestureEnded += HandleGestureEnded;
			
			// Only spin runnables report a velocity ratio, which this area re-raises through its
			// own VelocityRatioCalculated event.
			if(gesture.RunnableBehaviour is SpinRunnableBehaviour)
			{
				var spinRunnableBehaviour = (SpinRunnableBehaviour) gesture.RunnableBehaviour;
				spinRunnableBehaviour.VelocityRatioCalculated += HandleVelocityRatioCalculated;
			}
			
			gesture.GestureEnabled = true;
		}
		
		_connectionControl.Initialized += HandleConnectionInitialized;
		
		_dragBehaviour.TouchStarted += HandleTouchStarted;
		_dragBehaviour.TouchEnded += HandleTouchEnded;
		_dragBehaviour.PositionChanged += HandlePositionChanged;
		
		// Gives the area a working controller from Awake onward; HandleConnectionInitialized
		// replaces it once a connection is ready.
		InitializeWithEmptyDriveStrategy();
	}
	
	private void InitializeWithEmptyDriveStrategy()
	{
		var messageQueue = new OvalMessageQueue();
		var headingAdjuster = new AutoHeadingAdjuster(LazySingletonBehaviour<SettingsController>.Instance, new UnityGyro());
		// Every drive command is ignored, so gestures evaluated before a connection reach no
		// device.
		var controller = new MovementController(new EmptyDriveStrategy(), headingAdjuster, 0.1f);
		
		Initialize(messageQueue, controller);
	}
	
	private void HandleConnectionInitialized (object sender, ConnectionInitializedEventArgs e)
	{
		Initialize(e.MessageQueue, e.MovementController);
	}
	
	void HandleVelocityRatioCalculated (object sender, SpinGestureEventArgs e)
	{
		if(VelocityRatioCalculated != null){
			VelocityRatioCalculated(sender, e);	
		}
	}
	
	public void EnableGestures()
	{
		_gesturesEnabled = true;
	}
	
	public void DisableGestures()
	{
		_gesturesEnabled = false;
	}
	
	/// <summary>
	/// The single check used by the touch handlers and Update, so every input path is gated the
	/// same way.
	/// </summary>
	private bool ShouldEvaluateGestures()
	{
		return _gesturesEnabled;
	}
	
	private void HandlePositionChanged (object sender, PositionEventArgs e)
	{
		if(ShouldEvaluateGestures() && _gestureController != null)
		{
			_gestureController.EvaluatePositionChanged(e);
		}
	}

	private void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		if(ShouldEvaluateGestures())
		{
			if(_gestureController != null)
			{
				_gestureController.EvaluateTouchEnded(e);
			}
			
			if(GestureAreaTouchesEnded != null){
				GestureAreaTouchesEnded(this, EventArgs.Empty);	
			}
		}
	}

	private void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		if(ShouldEvaluateGestures())
		{
			if(_gestureController != null)
			{
				_gestureController.EvaluateTouchStarted(e);
			}
			
			if(GestureAreaTouchesStarted != null){
				GestureAreaTouchesStarted(this, EventArgs.Empty);	
			}
		}
	}
	
	private void Update()
	{
		if(ShouldEvaluateGestures())
		{
			if(_gestureController != null)
			{
				// Time.fixedTime, in seconds, is the clock that the gestures and runnables measure
				// their delays and durations against.
				_gestureController.Update(Time.fixedTime);
			}
		}
	}
	
	private void Initialize(OvalMessageQueue messenger, MovementController controller)
	{
		// A fresh controller is built, so gestures from an earlier Initialize no longer receive
		// input.
		_gestureController = new GestureController();
		
		foreach(var behaviour in _gestures)
		{
			var gesture = behaviour.BuildGesture(messenger, controller);
			_gestureController.AddGesture(gesture);
		}
		
		// Null if the single-tap-hold behaviour has not configured its gesture; the controller
		// checks for null before using it.
		_gestureController.SingleTapHold = _singleTapHold.SingleTapHoldGesture;
	}
	
	private void HandleGestureStarted (object sender, GestureBehaviourEventArgs e)
	{
		if(GestureBehaviourStarted != null){
			GestureBehaviourStarted(this, e);	
		}
	}
	
	private void HandleGestureEnded (object sender, GestureBehaviourEventArgs e)
	{
		if(GestureBehaviourEnded != null){
			GestureBehaviourEnded(this, e);	
		}
	}
	
	private void OnDestroy()
	{
		foreach(var gesture in _gestures)
		{
			gesture.GestureStarted -= HandleGestureStarted;
			gesture.GestureEnded -= HandleGestureEnded;
			
			if(gesture.RunnableBehaviour is SpinRunnableBehaviour)
			{
				var spinRunnableBehaviour = (SpinRunnableBehaviour) gesture.RunnableBehaviour;
				spinRunnableBehaviour.VelocityRatioCalculated -= HandleVelocityRatioCalculated;
			}
		}
		
		if(_dragBehaviour != null)
		{
			_dragBehaviour.TouchStarted -= HandleTouchStarted;
			_dragBehaviour.TouchEnded -= HandleTouchEnded;
			_dragBehaviour.PositionChanged -= HandlePositionChanged;
		}
		
		if(_connectionControl != null)
		{
			_connectionControl.Initialized -= HandleConnectionInitialized;	
		}
		
		// Ends gestures in the last built controller, so a gesture still running is ended before
		// the area goes away.
		EndGestures();
	}
	
	public void EndGestures()
	{
		if(_gestureController != null)
		{
			_gestureController.EndGestures();
		}
	}
	
	/// <summary>
	/// A drive strategy whose members are all empty; it lets a MovementController be built before a
	/// real connection supplies one.
	/// </summary>
	public class EmptyDriveStrategy : IDriveStrategy
	{
		public EmptyDriveStrategy ()
		{
		}

		#region IDriveStrategy implementation

		public void Drive (int heading, float speed)
		{

		}

		public void Stop ()
		{

		}

		public void PauseAim ()
		{

		}

		public void StartAim ()
		{

		}

		public void EndAim ()
		{

		}

		public void Calibrate ()
		{

		}

		public void Aim (int heading)
		{

		}

		public void SetHandlingScale (float handlingScale)
		{

		}

		public void SetAccelerationScale (float accelerationScale)
		{

		}

		#endregion
	}
	
}
