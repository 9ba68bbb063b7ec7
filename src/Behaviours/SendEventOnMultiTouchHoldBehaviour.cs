/*
 * Counts active presses and reports once when exactly the configured number has been held for the
 * hold time. While the count matches, the first frame stores a start time and later frames report
 * once the time has elapsed. Any other count clears both the start time and the sent flag, so
 * lifting a finger re-arms the event.
 */
using System;
using UnityEngine;
using StagePresentation.Behaviours;

namespace Behaviours
{
    /**
     * This behaviour reports an event when a given number of touches have been held together for a period of time.
     */
    public class SendEventOnMultiTouchHoldBehaviour : AbstractMonitorBehaviour
    {
        /// <summary>
        /// A start time of zero, within this margin, means no hold is being timed.
        /// </summary>
        private const float EPSILON = 0.0000001f;

        private float _startTimestamp;
        private bool _sent;

        private int _presses;

        [Tooltip("The amount of time, in seconds, the double-press must be held to send the event.")]
        [SerializeField] private float _holdTime = 2f;

        [Range (2, 5)]
        [Tooltip("A number of touches, from 2 to 5, that must be held to send the event")]
        [SerializeField] private int _touches = 2;

        void OnPress(bool pressed)
        {
            // Each press adds one and each release subtracts one, so the count is presses minus
            // releases.
            _presses += pressed ? 1 : -1;
        }

        void Update()
        {
            if (HasNumberOfTouches ())
            {
                EvaluateTouches ();
            }
            else
            {
                ResetStartTime ();
                _sent = false;
            }
        }

        void EvaluateTouches()
        {
            if (ShouldInitStartTime ())
            {
                InitStartTime ();
            }
            else if (ShouldSendEvent ())
            {
                SendEvent ();
            }
        }

        bool ShouldInitStartTime()
        {
            // Example: touches 2, hold time 2 seconds. The second press lands at fixedTime 10 and
            // the start is stored; at 12 the elapsed 2 reaches the hold time and the event fires
            // once.
            return Math.Abs (_startTimestamp) < EPSILON;
        }

        void InitStartTime()
        {
            _startTimestamp = Time.fixedTime;
        }

        bool ShouldSendEvent()
        {
            return HasTimeElapsed () && !_sent;
        }

        void SendEvent()
        {
            OnReported (System.EventArgs.Empty);
            _sent = true;
        }

        bool HasTimeElapsed()
        {
            return ElapsedTime () >= _holdTime;
        }

        float ElapsedTime()
        {
            return Time.fixedTime - _startTimestamp;
        }

        bool HasNumberOfTouches()
        {
            return _presses == _touches;
        }

        void ResetStartTime ()
        {
            _startTimestamp = 0f;
        }
    }
}
