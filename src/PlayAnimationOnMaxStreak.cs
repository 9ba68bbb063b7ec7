/*
 * When a trick ends, plays an after-effect animation from a set frame if the trick chain has
 * reached exactly the streak maximum.
 */
using Tricks;
using UnityEngine;

public class PlayAnimationOnMaxStreak : MonoBehaviour
{
	[SerializeField]
	AfterEffectAnimation _animation;
	[SerializeField]
	TrickControlBehaviour _trickController;
	[SerializeField]
	int _startingFrame;
	[Tooltip ("This is the number of tricks in a streak before the effects here are at max.")]
	[SerializeField]
	int _streakMax = 5;

	void Awake ()
	{
		_trickController.TrickOccured += HandleTrickOccured;
	}

	void OnDestroy ()
	{
		_trickController.TrickOccured -= HandleTrickOccured;
	}

	void HandleTrickOccured (object sender, TrickEventArgs e)
	{
		// The list already includes the trick just ended, and the check is equality. With the
		// default 5, the animation starts on the fifth trick and not again on the sixth.
		if(e.TrickList.Count == _streakMax)
		{
			_animation.GoToAndPlay(_startingFrame);
		}
	}
}
