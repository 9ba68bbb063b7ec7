/*
 * Raises Initialized, carrying ConnectionInitializedEventArgs, when the connection is initialized.
 */
using System;
namespace Connection
{

    public interface IConnectionInitializationMonitor
    {
        event EventHandler<ConnectionInitializedEventArgs> Initialized;
    }
}
