/*
 * Gesture recognizer fed touch start, move and end positions plus a timed Update, raising started,
 * ended and velocity-ended events; GestureEnabled and IsFinalGesture are flags callers can set.
 */
using System;

namespace Gestures {

    public interface IGesture {
        event EventHandler<GestureEventArgs> GestureStarted;
        event EventHandler<GestureEventArgs> GestureEnded;
        event EventHandler<GestureEventArgs> VelocityGestureEnded;
		bool IsFinalGesture { get; set; }
		bool GestureEnabled { get; set; }
		void EvaluateTouchStarted(PositionEventArgs e);
        void EvaluatePositionChanged(PositionEventArgs e);
        void EvaluateTouchEnded(PositionEventArgs positionEventArgs);
        void Update(float fixedTime);
        void EndGesture();
    }
}
