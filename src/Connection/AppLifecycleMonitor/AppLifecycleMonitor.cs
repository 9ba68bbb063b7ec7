/*
 * Turns a pause flag into lifecycle notifications: SetPaused(true) raises Backgrounded and
 * SetPaused(false) raises UnBackgrounded, each through a public Send method that callers can also
 * use directly. Each Send method checks for subscribers before raising, so calls with no handlers
 * attached do nothing. Paused is raised only through SendPausedEvent.
 */
using System;
using SpheroUnityPlugin.Utils;

namespace Connection.AppLifecycleMonitor
{
    public class AppLifecycleMonitor : IAppLifecycleMonitor, IBackgroundable
    {
        public event EventHandler<EventArgs> Paused;
        public event EventHandler<EventArgs> Backgrounded;
        public event EventHandler<EventArgs> UnBackgrounded;
        public event EventHandler<EventArgs> ManuallyUnBackgrounded;

        public void SetPaused(bool paused)
        {
            if (paused)
            {
                SendBackgroundedEvent();
            }
            else
            {
                SendUnBackgroundedEvent();
            }
        }

        public void SendBackgroundedEvent()
        {
            if (Backgrounded != null)
                Backgrounded(this, EventArgs.Empty);
        }

        public void SendUnBackgroundedEvent()
        {
            if (UnBackgrounded != null)
                UnBackgrounded(this, EventArgs.Empty);
        }

        public void SendPausedEvent()
        {
            if (Paused != null)
                Paused(this, EventArgs.Empty);
        }
    }
}
