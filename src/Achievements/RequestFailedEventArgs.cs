using System;

namespace Achievements
{
    public class RequestFailedEventArgs : EventArgs
    {
    }
}
