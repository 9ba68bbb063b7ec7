/*
 * Adapts a native backgroundable source for iOS by re-raising its background and un-background
 * notifications as this object's own events, with itself as sender. SetPaused turns pause changes
 * into Paused or ManuallyUnBackgrounded events. Subscribers attach to this object rather than to
 * the native source.
 */
using UnityEngine;
using System;

namespace Connection.AppLifecycleMonitor
{
    public class IosAppLifecycleMonitor : IAppLifecycleMonitor, IBackgroundable
    {
        private IBackgroundable _nativeBackgroundable;
        private bool _backgroundedFromIOSBridge;

        public IosAppLifecycleMonitor(IBackgroundable nativeBackgroundable)
        {
            _nativeBackgroundable = nativeBackgroundable;
            // The native source keeps this monitor reachable through these handlers for as long as
            // the source lives.
            _nativeBackgroundable.Backgrounded += HandleBackgroundedFromNative;
            _nativeBackgroundable.UnBackgrounded += nativeBackgroundable_UnBackgrounded;
            _backgroundedFromIOSBridge = false;
        }

        private void nativeBackgroundable_UnBackgrounded(object sender, EventArgs e)
        {
            SendUnBackgroundedEvent();
        }
        public event EventHandler<EventArgs> Backgrounded;

        public event EventHandler<EventArgs> UnBackgrounded;

        public event EventHandler<EventArgs> ManuallyUnBackgrounded;

        public event EventHandler<EventArgs> Paused;

        #region IAppLifecycleMonitor implementation

        /// <summary>
        /// Pausing raises only Paused, and unpausing raises only ManuallyUnBackgrounded, so true
        /// and false never fire the same event.
        /// </summary>
        public void SetPaused(bool paused)
        {
            SendPaused(paused);
            if (paused == false && ManuallyUnBackgrounded != null)
            {
                ManuallyUnBackgrounded(this, EventArgs.Empty);
            }
        }

        #endregion

        private void SendPaused(bool paused)
        {
            // Only a pause produces an event here; resuming is reported by SetPaused through
            // ManuallyUnBackgrounded.
            if (paused)
            {
                if (Paused != null)
                {
                    Paused(this, EventArgs.Empty);
                }
            }
        }

        private void HandleBackgroundedFromNative(object sender, EventArgs e)
        {
            SendBackgroundedEvent();
        }

        public void SendBackgroundedEvent()
        {
            if (Backgrounded != null)
            {
                Backgrounded(this, EventArgs.Empty);
            }
        }

        public void SendUnBackgroundedEvent()
        {
            // Events with no subscribers are skipped, so raising before anyone attaches does
            // nothing.
            if (UnBackgrounded != null)
            {
                UnBackgrounded(this, EventArgs.Empty);
            }
        }
    }
}
