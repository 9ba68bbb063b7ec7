using Gestures;
using System;

namespace Gestures
{
	/// <summary>
	/// A gesture that represents a double tap. This circumvents the
	/// default gesture behaviour to allow a double tap.
	/// </summary>
	public class DoubleTapGesture : IGesture
	{
		private IGestureRunnable _runnable;
		private GestureState _state;
		private float _fixedTime;
		private float _lastTouchTime;
		/// <summary>
		/// Taps counted within the tolerance window; reaches two to start the gesture.
		/// </summary>
		private int _touchCount;

		/// <summary>
		/// Creates a double tap with the given script runnable.
		/// </summary>
		/// <param name="runnable"></param>
		public DoubleTapGesture(IGestureRunnable runnable)
		{
			_runnable = runnable;
			_state = GestureState.Idle;
			GestureEnabled = true;
		}

		/// <summary>
		/// Gets or sets whether or not the gesture is enabled.
		/// </summary>
		public bool GestureEnabled { get; set; }

		/// <summary>
		/// Gets or sets the tolerance of time between taps required to valid a double tap.
		/// Taps that are not withion this range will not count.
		/// </summary>
		public float TapIntervalTolerence 
		{
			private get; 
			set;
		}

		/// <summary>
		/// Gets or sets whether or not this gesture is the final gesture.
		/// </summary>
		public bool IsFinalGesture
		{
			get;
			set;
		}

		/// <summary>
		/// Event that goes off when the gesture starts.
		/// </summary>
		public event EventHandler<GestureEventArgs> GestureStarted;

		/// <summary>
		/// Event that goes off when the gesture ends based on velocity alone.
		/// </summary>
		public event EventHandler<GestureEventArgs> VelocityGestureEnded;

		/// <summary>
		/// Event that goes off when the gesture ends.
		/// </summary>
		public event EventHandler<GestureEventArgs> GestureEnded;

		/// <summary>
		/// Begins tracking the double tap.
		/// </summary>
		/// <param name="e"></param>
		public void EvaluateTouchStarted(PositionEventArgs e)
		{
			// A second tap while holding raises the count above two and restarts the runnable.
			_touchCount++;
			_lastTouchTime = _fixedTime;
			_state = GestureState.Evaluating;

			// When disabled, taps are still counted but the gesture does not start.
			if (_touchCount >= 2 && GestureEnabled)
			{
				_runnable.StartGesture(0f);
				_state = GestureState.Holding;

				if (GestureStarted != null)
				{
					GestureStarted(this, new GestureEventArgs() { Gesture = this });
				}
			}
		}

		/// <summary>
		/// Overridden method that does nothing since a double tap does
		/// not concern itself with the position of the car.
		/// </summary>
		/// <param name="e"></param>
		public void EvaluatePositionChanged(PositionEventArgs e)
		{
		}

		/// <summary>
		/// When the touch ends we check if we should end the gesture. This means we are holding.
		/// This is how we keep you from having to hold to stop the gesture.
		/// </summary>
		/// <param name="positionEventArgs"></param>
		public void EvaluateTouchEnded(PositionEventArgs positionEventArgs)
		{
			// The gesture starts on the second press and ends as soon as that finger lifts, so no
			// hold is needed to stop it.
			if (ShouldEnd())
			{
				EndGesture();
			}
		}

		/// <summary>
		/// Returns whether or not the gesture should end. It should end when you are
		/// holding.
		/// </summary>
		/// <returns></returns>
		private bool ShouldEnd()
		{
			return _state == GestureState.Holding && GestureEnabled;
		}

		/// <summary>
		/// Ends the gesture if you should end.
		/// </summary>
		public void EndGesture()
		{
			if (ShouldEnd())
			{
				_state = GestureState.Idle;
				_runnable.EndGesture();

				if (GestureEnded != null)
				{
					GestureEnded(this, new GestureEventArgs() { Gesture = this });
				}

				// The count resets only when the gesture ends, so a stale first tap cannot add to
				// the next double tap.
				_touchCount = 0;
			}
		}

		/// <summary>
		/// Updates the double tap, tracking the time of the touches.
		/// </summary>
		/// <param name="fixedTime"></param>
		public void Update(float fixedTime)
		{
			_fixedTime = fixedTime;
			// The runnable is updated every tick, even while idle, so its time stays current.
			_runnable.Update(fixedTime);

			// Each full tolerance period with no new tap drops one tap; with 0.3 seconds a single
			// tap expires 0.3 seconds later.
			if (_state == GestureState.Evaluating && fixedTime - _lastTouchTime > TapIntervalTolerence)
			{
				_lastTouchTime = fixedTime;

				_touchCount--;
				// Never lets the count go below zero.
				_touchCount = _touchCount < 0 ? 0 : _touchCount;
			}
		}
	}
}
