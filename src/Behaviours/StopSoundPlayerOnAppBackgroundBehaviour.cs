/*
 * Stops every sound on the sound player instance whenever the app lifecycle monitor reports the
 * app went to the background. Awake fetches the player and subscribes, and OnDestroy unsubscribes.
 */
using UnityEngine;
using Connection.AppLifecycleMonitor;

namespace Behaviours
{
	public class StopSoundPlayerOnAppBackgroundBehaviour : MonoBehaviour 
	{	
		[SerializeField]
		AppLifecycleStateMonitorBehaviour _appLifecycle;

		SoundPlayer _player;

		void Awake()
		{
			_player = LazySingletonBehaviour<SoundPlayer>.Instance;
			_appLifecycle.Backgrounded += HandleBackgrounded;
		}

		void OnDestroy()
		{
			if(_appLifecycle != null)
			{
				_appLifecycle.Backgrounded -= HandleBackgrounded;
			}
		}

		void HandleBackgrounded(object sender, System.EventArgs e)
		{
			_player.StopAllSounds();
		}
	}
}
