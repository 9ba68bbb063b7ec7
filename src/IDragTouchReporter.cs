/*
 * Raises events with position data when a touch starts and ends.
 */
using System;

public interface IDragTouchReporter
{
    event EventHandler<PositionEventArgs> TouchStarted;
    event EventHandler<PositionEventArgs> TouchEnded;
}
