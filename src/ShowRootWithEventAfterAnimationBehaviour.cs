/*
 * Forwards the end of a configured animation as this component's own AnimationEnded event with
 * empty arguments. Listeners can then subscribe to this root behaviour instead of the animation
 * itself.
 */
using UnityEngine;
using System;

public class ShowRootWithEventAfterAnimationBehaviour : AbstractShowRootBehaviour<ShowRootWithEventAfterAnimationBehaviour>
{	
	public event EventHandler<EventArgs> AnimationEnded;
	
	[SerializeField] 
	AfterEffectAnimation _animation;
	
	#region First call
	void Awake ()
	{
		_animation.AnimationEnded += HandleAnimationEnded;
	}
	#endregion
	
	#region Unsubscription
	void OnDestroy ()
	{
		// The null check covers the case where the animation object has already been destroyed.
		if(_animation != null)
		{
			_animation.AnimationEnded -= HandleAnimationEnded;
		}
	}
	#endregion
	
	#region Event handlers
	void HandleAnimationEnded (object sender, AnimationEventArgs e)
	{
		if(AnimationEnded != null)
		{
			AnimationEnded(this, EventArgs.Empty);
		}
	}
	#endregion
}
