/*
 * Action run for a gesture: takes a MovementController and an OvalMessageQueue through write-only
 * setters, is started, updated and ended with velocities, and raises its own start and end events.
 */
using Oval;
using System;
using Drive;

namespace Gestures
{
    public interface IGestureRunnable
    {
        MovementController MovementController {set;}
        OvalMessageQueue OvalMessageQueue {set;}
        void StartGesture(float velocity);
        void EndGesture();
        void EndVelocityGesture(float velocity);
        void Update(float fixedTime);
        event EventHandler<GestureBehaviourEventArgs> GestureStarted;
        event EventHandler<GestureBehaviourEventArgs> GestureEnded;
    }
}
