namespace Tricks
{
	/// <summary>
	/// Positions of the values in the float[] of an Oval notification; the message type comes first.
	/// </summary>
	public enum OravalValueIndices
	{
		MessageType = 0,
		TrickType = 1,
		Yaw = 2,
		Pitch = 3,
		Roll = 4,
		AirTimeOrLandTime = 5
	}
}
