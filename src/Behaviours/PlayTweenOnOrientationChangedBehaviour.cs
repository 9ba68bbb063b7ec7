/*
 * Picks one of two tweens when the shared orientation monitor reports a change. Either landscape
 * orientation restarts the landscape tween. Every other orientation, including face up, face down
 * and unknown, restarts the portrait tween. The subscription is made in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;

namespace Behaviours
{
	public class PlayTweenOnOrientationChangedBehaviour : MonoBehaviour
	{
		#region Fields
		[SerializeField] 
		UITweener _portraitTween;
		[SerializeField]
		UITweener _landscapeTween;
		
		DeviceOrientationBehaviour _orientation;
		#endregion
		
		#region First call
		void Awake()
		{
			_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
			_orientation.OrientationChanged += HandleOrientationChanged;
		}
		
		#endregion
		
		#region Unsubscription
		
		void OnDestroy ()
		{
			if(_orientation != null)
			{
				_orientation.OrientationChanged -= HandleOrientationChanged;
			}
		}
		
		#endregion
		
		#region Event Handlers
		void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
		{
			if(e.CurrentOrientation == DeviceOrientation.LandscapeLeft ||
			   e.CurrentOrientation == DeviceOrientation.LandscapeRight)
			{
				// Rewinding first makes the tween replay from its start, even if it already ran or
				// is part way through.
				_landscapeTween.ResetToBeginning();
				_landscapeTween.PlayForward();
			}
			else
			{
				_portraitTween.ResetToBeginning();
				_portraitTween.PlayForward();
			}
		}
		#endregion
	}
}
