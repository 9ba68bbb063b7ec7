using UnityEngine;

namespace Behaviours
{
    /// <summary>
    /// Set the sleep timeout on the screen to never sleep
    /// </summary>
	public class SetSleepTimeoutBehaviour : MonoBehaviour 
	{
		/// <summary>
		/// Applied once on wake and kept for the whole app, since nothing here restores the
		/// timeout.
		/// </summary>
		private void Awake()
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}
}
