using UnityEngine;

/// <summary>
/// Exposes one serialized connection state monitor through a read-only property on a single shared
/// component. Other code can reach that monitor without holding a reference of its own.
/// </summary>
public class SharedConnectionStateMonitor : SingletonBehaviour<SharedConnectionStateMonitor> 
{
    [SerializeField]
    ConnectionStateMonitorBehaviour _connectionStateMonitor;

    public ConnectionStateMonitorBehaviour StateMonitor
    {
        get
        {
            return _connectionStateMonitor;
        }
    }
}
