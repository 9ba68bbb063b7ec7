namespace AnimationOrTween
{
	/// <summary>
	/// Defines the condition for disabling game objects after the animation has finished playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction, so the direction a tween played in picks the condition.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
