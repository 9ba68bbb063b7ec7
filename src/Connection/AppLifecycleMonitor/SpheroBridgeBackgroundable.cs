/*
 * Turns the bridge behaviour's single boolean background-state callback into the two separate
 * Backgrounded and UnBackgrounded events of IBackgroundable. The bridge subscription is made once,
 * from the constructor, so the adapter starts relaying as soon as it is built.
 */
using System;
using SpheroUnityPlugin.Internal;

namespace Connection.AppLifecycleMonitor
{
    public class SpheroBridgeBackgroundable: IBackgroundable
    {
        private SpheroBridgeBehaviour _bridgeBehaviour;
        
        public SpheroBridgeBackgroundable(SpheroBridgeBehaviour bridge)
        {
            SetSpheroBridgeBehaviour(bridge);
        }
        
        public event EventHandler<EventArgs> Backgrounded;
        public event EventHandler<EventArgs> UnBackgrounded;
        
        private void SetSpheroBridgeBehaviour(SpheroBridgeBehaviour bridge)
        {
            _bridgeBehaviour = bridge;
            _bridgeBehaviour.ApplicationBackgroundStateChanged += bridgeBehaviour_ApplicationBackgroundStateChanged;
        }
        
        void bridgeBehaviour_ApplicationBackgroundStateChanged (bool backgrounded)
        {
            // True raises Backgrounded and false raises UnBackgrounded. The null checks skip
            // raising when no handler is attached.
            if (backgrounded)
            {
                if (Backgrounded != null)
                {
                    Backgrounded(this, EventArgs.Empty);
                }
            }
            else
            {
                if (UnBackgrounded != null)
                {
                    UnBackgrounded(this, EventArgs.Empty);
                }
            }
        }
    }
}
