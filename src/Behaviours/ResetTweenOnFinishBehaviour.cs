/*
 * Rewinds the tween referenced by UITweener.current back to its beginning, after logging the names
 * of that tween's GameObject and component.
 */
using UnityEngine;

namespace Behaviours
{
	public class ResetTweenOnFinishBehaviour : MonoBehaviour
	{
		#region Fields
		UITweener _tweenToReset;
		#endregion

		#region First call
		void Awake ()
		{
			_tweenToReset = GetComponent<UITweener>();
		}
		#endregion

		public void ResetTween()
		{
			DebugLogManager.Log("ResetTweenOnFinishBehaviour+ResettingTween: " + UITweener.current.gameObject.name + " " + UITweener.current.name);
			UITweener.current.ResetToBeginning();
		}
	}
}
