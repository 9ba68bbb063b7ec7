using System;
using Drive;
using Oval;
using UnityEngine;

namespace Gestures
{
	/// <summary>
	/// Brake gesture runnable; starting it sends a start brake message and ending it sends a stop
	/// brake message.
	/// </summary>
	public class BrakeRunnable : IGestureRunnable
	{
		public enum State
		{
			Evaluating,
			Braking,
			Grabbing,
			GrabRight,
			GrabLeft
		}

		public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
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
		/// The threshold Y position and Change in Y position at which we will send a right wheel
		/// grab (and some other orientations to the left)
		/// </summary>
		public float GrabYThreshold
		{
			get;
			set; 
		}

		/// <summary>
		/// The threshold X position and Change in X position at which we will send a wheel grab.
		/// </summary>
		public float WheelXThreshold
		{ 
			get;
			set; 
		}

		public State RunnableState { get; private set; }

		/// <summary>
		/// Starts the brakking.
		/// </summary>
		/// <param name="velocity"></param>
		public void StartGesture(float velocity)
		{
			// The state becomes Braking even when no queue is set, but the message and started
			// event are skipped then.
			RunnableState = State.Braking;

			if (OvalMessageQueue != null)
			{
				OvalMessageQueue.SendOval(OvalHelper.GetStartBrakeString());

				if (GestureStarted != null)
				{
					GestureStarted(this, new GestureBehaviourEventArgs());
				}
			}
		}

		/// <summary>
		/// Does nothing since brake has no end gesture
		/// </summary>
		/// <param name="velocity"></param>
		public void EndVelocityGesture(float velocity)
		{
		}

		/// <summary>
		/// Ends the braking and any tricks that occured.
		/// </summary>
		public void EndGesture()
		{
			// Needs OvalMessageQueue to be set; unlike StartGesture there is no null check here.
			OvalMessageQueue.SendOval(OvalHelper.GetStopBrakeString());
			
			if (GestureEnded != null)
			{
				GestureEnded(this, new GestureBehaviourEventArgs());
			}

			// Set back to Evaluating only after listeners are told, so they still see the last
			// brake state.
			RunnableState = State.Evaluating;
		}

		
		/// <summary>
		/// Uses the input delta while braking to determine tricks
		/// to send while braking.
		/// </summary>
		/// <param name="delta"></param>
		public void EvaluateModification(Vector2 delta)
		{
			if (Math.Abs(delta.y) > GrabYThreshold)
			{

			}
			else if (Math.Abs(delta.x) > WheelXThreshold && delta.x > 0)
			{

			}
		}

		/// <summary>
		/// Updates the runnable.
		/// </summary>
		/// <param name="fixedTime"></param>
		public void Update(float fixedTime)
		{
		}

		/// <summary>
		/// Starts a grab to the right wheel, making sure that the
		/// state is braking.
		/// </summary>
		private void StartRightWheelGrab()
		{
			// Grabs are only allowed from Braking, so at most one grab can follow each brake
			// start.
			if (RunnableState != State.Braking)
			{
				return;
			}

			RunnableState = State.GrabRight;

			OvalMessageQueue.SendOval(OvalHelper.GetRightWheelGrabString());
		}

		/// <summary>
		/// Starts a grab to the left wheel, making sure the state
		/// is braking.
		/// </summary>
		private void StartLeftWheelGrab()
		{
			if (RunnableState != State.Braking)
			{
				return;
			}

			RunnableState = State.GrabLeft;

			OvalMessageQueue.SendOval(OvalHelper.GetLeftWheelGrabString());
		}

		/// <summary>
		/// Starts a grab if currently braking.
		/// </summary>
		private void StartGrab()
		{
			if (RunnableState != State.Braking)
			{
				return;
			}

			RunnableState = State.Grabbing;

			OvalMessageQueue.SendOval(OvalHelper.GetStartGrabTrickString());
		}
	}
}
