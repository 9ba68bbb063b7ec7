/*
 * Raises events when driving starts and when it ends.
 */
using System;
namespace Drive
{
    public interface IDriveReporter
    {
        event EventHandler<EventArgs> DriveStarted;
        event EventHandler<EventArgs> DriveEnded;
    }
}
