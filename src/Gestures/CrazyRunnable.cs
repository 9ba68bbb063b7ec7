using Drive;
using Oval;
using System;
using UnityEngine;

namespace Gestures
{
	/// <summary>
	/// Represents a runnable that executes going crazy.
	/// Most likely a vehicle spinning in the wind.
	/// </summary>
	public class CrazyRunnable : IGestureRunnable
	{
		private float _crazyTime;
		private float _fixedTime;
		private float _startTime;
		private bool _isGoingCrazy;
		private float _lastPwm;

		/// <summary>
		/// Event that goes off when the gesture starts.
		/// </summary>
		public event EventHandler<GestureBehaviourEventArgs> GestureStarted;

		/// <summary>
		/// Event that goes off when the gesture ends.
		/// </summary>
		public event EventHandler<GestureBehaviourEventArgs> GestureEnded;

		/// <summary>
		/// Gets or sets the Oval message queue.
		/// </summary>
		public OvalMessageQueue OvalMessageQueue
		{
			private get;
			set;
		}

		/// <summary>
		/// Gets or sets the movement controller.
		/// </summary>
		public MovementController MovementController
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the max velocity that can be attained.
		/// </summary>
		public float MaxVelocity
		{
			private get;
			set;
		}


		/// <summary>
		/// Gets or sets the min velocity that can be attained.
		/// </summary>
		public float MinVelocity
		{
			private get;
			set;
		}

		/// <summary>
		/// Gets or sets the min time that we can go crazy for.
		/// </summary>
		public float MinCrazyTime
		{
			private get;
			set;
		}

		/// <summary>
		/// Gets or sets the maximum time we can go crazy for.
		/// </summary>
		public float MaxCrazyTime
		{
			private get;
			set;
		}

		/// <summary>
		/// Gets or sets the multiplication factor to increase power by.
		/// </summary>
		public float RampUpMultiplier
		{
			private get;
			set;
		}

		/// <summary>
		/// Gets or sets the initial power of the crazy.
		/// </summary>
		public float InitialPwm
		{
			private get;
			set;
		}

		/// <summary>
		/// Gets or sets the pwmLimit. Since our multiplication factor continues
		/// letting pwm continue to climb would go over our integer limit.
		/// </summary>
		public float PwmLimit
		{
			private get;
			set;
		}

		/// <summary>
		/// Starts the crazyRunnable
		/// </summary>
		/// <param name="velocity"></param>
		public void StartGesture(float velocity)
		{
			// Start time comes from the last Update, so Update must have run for the elapsed time
			// to be right.
			_startTime = _fixedTime;
			_isGoingCrazy = true;

			// Power restarts from InitialPwm on every start, so ramping never carries over between
			// spins.
			_lastPwm = InitialPwm;

			if (OvalMessageQueue != null)
			{
				OvalMessageQueue.SendOval(OvalHelper.GetStartCrazyString(InitialPwm));

				if (GestureStarted != null)
				{
					GestureStarted(this, new GestureBehaviourEventArgs());
				}
			}
		}

		/// <summary>
		/// Based on velocity obtains the crazy time that was determined.
		/// </summary>
		/// <param name="velocity"></param>
		public void EndVelocityGesture(float velocity)
		{
			// The duration is only set when the velocity gesture ends; until then it is zero and
			// the spin does not stop on its own.
			_crazyTime = GetCrazyTime(velocity);
		}

		/// <summary>
		/// Gets the crazy time for a given velocity based on our gesture absolutes.
		/// </summary>
		/// <param name="velocity"></param>
		/// <returns></returns>
		private float GetCrazyTime(float velocity)
		{
			// Velocity is clamped first, so the result always stays between MinCrazyTime and
			// MaxCrazyTime. With 5 to 100 and 0.5 to 2 seconds, a velocity of 52.5 gives 0.5 + 1.5
			// * 0.5 = 1.25 seconds. MinVelocity equal to MaxVelocity divides by zero.
			velocity = Mathf.Clamp(velocity, MinVelocity, MaxVelocity);
			float normalizingConstant = MaxVelocity - MinVelocity;
			float normalizedVelocity = (velocity - MinVelocity) / normalizingConstant;

			float timeConstant = MaxCrazyTime - MinCrazyTime;

			return timeConstant * normalizedVelocity + MinCrazyTime;
		}

		/// <summary>
		/// Ends the gesture.
		/// </summary>
		public void EndGesture()
		{
			if (OvalMessageQueue != null)
			{
				OvalMessageQueue.SendOval(OvalHelper.GetEndCrazyString());
				// Drops any spin messages still waiting, so a stale spin cannot follow the end
				// message.
				OvalMessageQueue.ClearUnqueuedOval();
			}

			SendEndGestureEvent();
			// Values are reset after the end event, so listeners still see the running state.
			ResetCrazyValues();
		}

		/// <summary>
		/// Updates the runnable to check if crazyTime has passed.
		/// </summary>
		/// <param name="fixedTime"></param>
		public void Update(float fixedTime)
		{
			RecordTime(fixedTime);

			// A zero crazy time means no velocity has ended yet, so the spin keeps ramping instead
			// of stopping at once.
			if (ShouldEndCrazy() && _crazyTime > 0)
			{
				// Values are reset before the end message so the spin cannot ramp again on the
				// next update.
				ResetCrazyValues();
				OvalMessageQueue.SendOval(OvalHelper.GetEndCrazyString());
				OvalMessageQueue.ClearUnqueuedOval();

				SendEndGestureEvent();
			}
			else if (_isGoingCrazy)
			{
				// Each update multiplies the power; with -1800 and 1.02 it gives -1836 after one
				// update.
				_lastPwm *= RampUpMultiplier;
				// Power is negative, so this bound stops it growing past PwmLimit; at -40000 the
				// value stays there from then on.
				_lastPwm = _lastPwm < PwmLimit ? PwmLimit : _lastPwm;
				// Sent unqueued, which fits a value that changes every update.
				OvalMessageQueue.SendOvalUnqueued(OvalHelper.GetRawSpinTrickString(_lastPwm, _lastPwm));
			}
		}

		/// <summary>
		/// Sends the end gesture event to any listeners.
		/// </summary>
		private void SendEndGestureEvent()
		{
			if (GestureEnded != null)
			{
				GestureEnded(this, new GestureBehaviourEventArgs());
			}
		}

		/// <summary>
		/// Determines if the car should stop going crazy.
		/// </summary>
		/// <returns></returns>
		private bool ShouldEndCrazy()
		{
			return _isGoingCrazy && HasGoneCrazyLongEnough();
		}

		/// <summary>
		/// Determines if the car has been crazy long enough
		/// </summary>
		/// <returns></returns>
		private bool HasGoneCrazyLongEnough()
		{
			// Strictly greater, so the spin lasts a little longer than _crazyTime.
			return (_fixedTime - _startTime) > _crazyTime;
		}

		/// <summary>
		/// Resets some values after a crazy
		/// </summary>
		private void ResetCrazyValues()
		{
			_startTime = 0;
			// Driving is turned back on whenever a spin ends, by timeout or by EndGesture.
			MovementController.DriveEnabled = true;
			_isGoingCrazy = false;
			_crazyTime = 0;
		}

		/// <summary>
		/// Records the fixed time.
		/// </summary>
		/// <param name="fixedTime"></param>
		private float RecordTime(float fixedTime)
		{
			// Returns the stored value as well as saving it; callers here ignore the return.
			return _fixedTime = fixedTime;
		}
	}
}
