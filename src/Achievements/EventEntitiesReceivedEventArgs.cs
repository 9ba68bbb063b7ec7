using System;

namespace Achievements
{
    public class EventEntitiesReceivedEventArgs : EventArgs
    {
    }
}
