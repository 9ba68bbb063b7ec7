/*
 * Base for show-root behaviours that need a connection state monitor: assigning the public setter
 * stores the monitor and immediately calls the subclass's OnStateMonitorSet, while reading stays
 * limited to subclasses.
 */
using UnityEngine;
using Connection;

namespace Behaviours
{
    public abstract class ConnectionMonitorShowRootBehaviour : AbstractShowRootBehaviour<ConnectionMonitorShowRootBehaviour>
    {
        private IConnectionStateMonitor _stateMonitor = null;

        protected abstract void OnStateMonitorSet(IConnectionStateMonitor monitor);

        public IConnectionStateMonitor ConnectionStateMonitor
        {
            protected get
            {
                return _stateMonitor;
            }
            set
            {
                _stateMonitor = value;
                OnStateMonitorSet(value);
            }
        }
    }
}
