using System;

namespace Achievements
{
    public class QueuedEventAcknowledgedEventArgs : EventArgs
    {
    }
}
