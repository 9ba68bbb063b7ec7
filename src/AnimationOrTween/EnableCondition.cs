namespace AnimationOrTween
{
	/// <summary>
	/// How to handle collider / child activation when enabling tweens.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Tells whether to enable the target before playing a tween.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
