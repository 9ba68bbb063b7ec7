/*
 * Reports the app going to background, returning from it, returning manually, and pausing, as four
 * separate events.
 */
using System;
namespace Connection
{
    public interface IAppLifecycleStateMonitor
    {
        event EventHandler<EventArgs> Backgrounded;
        event EventHandler<EventArgs> UnBackgrounded;
        event EventHandler<EventArgs> ManuallyUnBackgrounded;
        event EventHandler<EventArgs> Paused;
    }
}
