using System;

/// <summary>
/// Describes why a firmware update failed midway.
/// </summary>
public class FirmwareUpdateErrorEventArgs : EventArgs
{
	public string Message { get; set; }
}
