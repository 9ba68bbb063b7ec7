/*
 * Tracks how many drag touches are currently held and reports idle transitions. Each touch start
 * raises the count and each touch end lowers it, and the state is re-evaluated after every change.
 * IdleEnded fires only on the move from idle to busy, while IdleStarted fires on every evaluation
 * that finds no touches, even when already idle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Drive;
using SpheroUnityPlugin;
using Tricks;

namespace IdleAnimations
{
	public class IdleMonitor : IIdleReporter
	{
		private IDriveReporter _driveReporter = null;
		private IAimReporter _aimReporter = null;
		private ITrickMonitor _trickReporter = null;
		private bool _currentlyIdle = default(bool);
		private int _actionCount = default(int);

        private List<IDragTouchReporter> _dragTouches = null;

		public IdleMonitor(List<IDragTouchReporter> dragTouches)
		{
            _dragTouches = dragTouches;
            foreach (IDragTouchReporter inputReporter in _dragTouches)
            {
                inputReporter.TouchStarted += HandleTouchStarted;
                inputReporter.TouchEnded += HandleTouchEnded;
            }

            _currentlyIdle = true;

            // No handler can be attached yet during construction, so this only settles the initial
            // idle state without raising events.
            EvaluateIdleState();
		}

        public event EventHandler<EventArgs> IdleStarted;
        public event EventHandler<EventArgs> IdleEnded;
        public int ActionCount
        {
            get { return _actionCount; }
            // The setter clamps negative values to 0, though the handlers below change
            // _actionCount directly.
            private set { _actionCount = value < 0 ? 0 : value; }
        }

        private void HandleTouchEnded(object sender, PositionEventArgs e)
        {
            DecrementActionCount();
            EvaluateIdleState();
        }

        private void HandleTouchStarted(object sender, PositionEventArgs e)
        {
            IncrementActionCount();
            EvaluateIdleState();
        }

		public void Destroy()
		{
            foreach (IDragTouchReporter inputReporter in _dragTouches)
            {
                inputReporter.TouchStarted -= HandleTouchStarted;
                inputReporter.TouchEnded -= HandleTouchEnded;
                _actionCount = 0;
            }
        }

		private void EvaluateIdleState()
		{
			// The count can dip below zero if a touch end arrives without its start; it is then
			// clamped back to 0 and treated as idle.
			if (_actionCount <= 0)
			{
                _actionCount = 0;// just in case
				if (IdleStarted != null)
                {
					IdleStarted(this, EventArgs.Empty);
                }

                _currentlyIdle = true;
			}
			else
			{
				if (IdleEnded != null && _currentlyIdle == true)
                {
					IdleEnded(this, EventArgs.Empty);
                }

                _currentlyIdle = false;
			}
		}
		
		private void IncrementActionCount()
		{
			++_actionCount;
		}

		private void DecrementActionCount()
		{
			--_actionCount;
		}
	}
}
