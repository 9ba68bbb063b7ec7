/*
 * Restarts a set of tweens when this object is pressed, released or both, as chosen by two
 * inspector flags. The required box collider lets the object receive press messages.
 */
using UnityEngine;

namespace Behaviours
{
	[RequireComponent(typeof(BoxCollider))]
	public class PlayTweensOnButtonPressBehaviour : MonoBehaviour
	{
		[SerializeField]
		UITweener[] _tweensToPlay;

		[SerializeField]
		bool playOnTouchDown = false;
		[SerializeField]
		bool playOnTouchUp = true;

		void OnPress (bool pressed)
		{
			if(pressed && playOnTouchDown)
			{
				PlayTweens();
			}

			if(!pressed && playOnTouchUp)
			{
				PlayTweens();
			}
		}

		/// <summary>
		/// Each tween is rewound before it plays forward, so repeated presses replay it from the
		/// start.
		/// </summary>
		void PlayTweens ()
		{
			for (int i = 0; i < _tweensToPlay.Length; i++) 
			{
				_tweensToPlay[i].ResetToBeginning();
				_tweensToPlay[i].PlayForward();
			}
		}
	}
}
