using System;

/// <summary>
/// Event payload carrying the signal strength of a robot found while seeking.
/// </summary>
public class SignalStrengthEventArgs : EventArgs
{
	public int Strength { get; set; }
}
