using System;

/// <summary>
/// Progress of a firmware update, from 0 at the start to 1 when done.
/// </summary>
public class FirmwareUpdateProgressEventArgs : EventArgs
{
	public float Progress { get; set; }
}
