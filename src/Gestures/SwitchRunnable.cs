/*
 * Flips MovementController.Switch when a gesture starts. A normal end flips it back, restoring the
 * earlier value. A velocity end leaves it flipped. The _started flag ignores repeated starts and
 * makes both end calls no-ops unless a start came first.
 */
using System;
using Drive;
using Oval;
using UnityEngine;

namespace Gestures
{

	public class SwitchRunnable : IGestureRunnable
	{
		public SwitchRunnable ()
		{
		}
		private bool _locked;
		public OvalMessageQueue OvalMessageQueue { private get; set; }
		public MovementController MovementController { get; set; }



		// MARK: - Public	



		public event EventHandler<GestureBehaviourEventArgs> GestureStarted;
		public event EventHandler<GestureBehaviourEventArgs> GestureEnded;



		private bool _started;
		


		public void StartGesture (float velocity)
		{
			// Without this guard, a second start would toggle the switch again before any end.
			if (!_started) {
				_started = true;
				_locked = false;
				ToggleSwitch ();
				if (GestureStarted != null) {
					GestureStarted(this, new GestureBehaviourEventArgs());
				}
			}
		}

		// When the gesture is canceled immediately after a swipe, we only need trigger the cancel action
		public void EndVelocityGesture (float velocity)
		{
			if (_started) {
				// No toggle happens here, so the switch keeps the value set by StartGesture.
				_locked = true;
				_started = false;
				if (GestureEnded != null) {
					GestureEnded(this, new GestureBehaviourEventArgs());
				}
			}
		}
		
		public void EndGesture ()
		{
			if (_started) {
				_started = false;
				// This second toggle undoes the one from StartGesture.
				ToggleSwitch();
				if (GestureEnded != null) {
					GestureEnded (this, new GestureBehaviourEventArgs ());
				}
				_locked = false;
			}
		}
		
		private void ToggleSwitch()
		{
			MovementController.Switch = !MovementController.Switch;
		}
		
		public void Update (float fixedTime)
		{
		}

	}
}
