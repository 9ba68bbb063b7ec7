namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction defines whether you're playing it forward, backwards, or toggling
	/// its current state each time an event is received.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed, so -1, 0 and 1 can be read as a direction sign.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
