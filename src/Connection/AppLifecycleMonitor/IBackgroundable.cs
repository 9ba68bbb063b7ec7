/*
 * Reports when the app moves into the background and back out of it.
 */
using System;

namespace Connection.AppLifecycleMonitor
{
    public interface IBackgroundable
    {
        event EventHandler<EventArgs> Backgrounded;
        event EventHandler<EventArgs> UnBackgrounded;
    }
}
