using UnityEngine;

namespace MainMenu.Behaviours
{
	/// <summary>
	/// Flashes the screen by playing its tweens from the beginning, forwards or in reverse.
	/// </summary>
	public class FlashScreenBehaviour : MonoBehaviour
	{
		[SerializeField]
		private UITweener[] _flashTweens;

		public void Flash (bool reverse)
		{
			NGUIUtils.PlayList (_flashTweens, !reverse);
		}
	}
}
