using System;

namespace Achievements
{
    public class AchievementsReceivedEventArgs : EventArgs
    {
    }
}
