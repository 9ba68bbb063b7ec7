/*
 * Names the five connection states exposed by IConnectionStateMonitor.
 */
namespace Connection
{
    public enum ConnectionState
    {
        Seeking,
        Connected,
        Connecting,
        Updating,
        Sleeping
    }
}
