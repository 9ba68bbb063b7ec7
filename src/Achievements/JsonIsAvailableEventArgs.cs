using System;

namespace Achievements
{
    public class JsonIsAvailableEventArgs : EventArgs
    {
    }
}
