/*
 * Reports how a peripheral answered a connection request: accepted, denied, rejected, or still
 * awaiting a response, each as its own event.
 */
using System;

namespace DataShare
{
    public interface IPeripheralPermissionReporter {
        event EventHandler<EventArgs> PeripheralAcceptedConnection;
        event EventHandler<EventArgs> PeripheralDeniedConnection;
        event EventHandler<EventArgs> PeripheralConnectionRejected;
        event EventHandler<EventArgs> ConnectionAwaitingResponse;
    }
}
