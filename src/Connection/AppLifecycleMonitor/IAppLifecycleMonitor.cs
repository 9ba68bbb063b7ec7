/*
 * Adds unbackgrounded, manual unbackgrounding and pause events to the backgroundable contract,
 * plus SetPaused for passing pause state in.
 */
using System;
namespace Connection.AppLifecycleMonitor
{
    public interface IAppLifecycleMonitor : IBackgroundable
    {
        event EventHandler<EventArgs> UnBackgrounded;
        event EventHandler<EventArgs> ManuallyUnBackgrounded;
        event EventHandler<EventArgs> Paused;
        void SetPaused(bool paused);
    }
}
