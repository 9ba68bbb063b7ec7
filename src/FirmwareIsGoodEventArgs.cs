using System;

/// <summary>
/// Raised when the robot's firmware is current, after a check or a finished update.
/// </summary>
public class FirmwareIsGoodEventArgs : EventArgs
{
}
