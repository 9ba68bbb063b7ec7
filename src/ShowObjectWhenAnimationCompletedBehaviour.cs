/*
 * Activates a target GameObject when the configured animation raises its end event; nothing here
 * hides it again.
 */
using UnityEngine;

public class ShowObjectWhenAnimationCompletedBehaviour : MonoBehaviour 
{
	[SerializeField]
	GameObject _objectToShow;
	[SerializeField]
	AfterEffectAnimation _animationTrigger;

	void Awake ()
	{
		_animationTrigger.AnimationEnded += HandleAnimationEnded;
	}

	void HandleAnimationEnded (object sender, AnimationEventArgs e)
	{
		_objectToShow.SetActive(true);
	}
}
