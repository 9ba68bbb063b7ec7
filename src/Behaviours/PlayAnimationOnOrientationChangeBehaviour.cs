/*
 * Replays an animation from its first frame when the shared orientation monitor reports a change
 * to one of the orientations listed in the inspector. The monitor comes from a lazily created
 * singleton in Awake. The handler is detached in OnDestroy, so a destroyed object gets no further
 * callbacks.
 */
using UnityEngine;

namespace Behaviours
{
	public class PlayAnimationOnOrientationChangeBehaviour : MonoBehaviour
	{
		#region Fields
		[SerializeField] 
		AfterEffectAnimation _animation;
		[SerializeField] 
		DeviceOrientation[] _supportedOrientations;
		
		DeviceOrientationBehaviour _orientation;
		#endregion

		#region First call
		void Awake()
		{
			_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
			_orientation.OrientationChanged += HandleOrientationChanged;
		}

		void OnDestroy()
		{
			if(_orientation != null)
			{
				_orientation.OrientationChanged -= HandleOrientationChanged;
			}
		}
		
		#endregion
		
		#region Event handlers
		
		void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
		{
			if(IsSupportedOrientation(e.CurrentOrientation))
			{
				_animation.GoToAndPlay(0);
			}
		}
		
		/// <summary>
		/// This is a linear scan of the inspector list. With an empty list, no orientation ever
		/// triggers the animation.
		/// </summary>
		bool IsSupportedOrientation(DeviceOrientation orientation)
		{
			foreach(DeviceOrientation supported in _supportedOrientations)
			{
				if(supported == orientation)
				{
					return true;
				}
			}
			
			return false;
		}
		#endregion
	}
}
