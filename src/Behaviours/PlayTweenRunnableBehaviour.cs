/*
 * Restarts the inspector-assigned tween from its beginning and plays it forward each time Run is
 * called.
 */
using UnityEngine;

namespace Behaviours
{
	public class PlayTweenRunnableBehaviour : AbstractRunnableBehaviour
	{
		#region Unity inspector serialized members

		[SerializeField]
		private UITweener _tween;

		#endregion

		#region Public methods

		public override void Run()
		{
			_tween.ResetToBeginning();
			_tween.PlayForward();
		}

		#endregion
	}
}
