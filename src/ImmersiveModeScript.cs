/*
 * Keeps the app full-screen on Android by calling a bridge class's static setFullscreenView with
 * the current activity, on start, on every pause change and again one second after resume; the
 * object survives scene loads.
 */
using UnityEngine;
using System.Collections;

class ImmersiveModeScript : MonoBehaviour
{

	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		SetImmersiveMode ();
	}

	void OnApplicationPause (bool paused)
	{
		SetImmersiveMode ();
		if (!paused) {
			// Apply it again after a delay, outside the same Update().
			StartCoroutine (SetImmersiveModeAfterDelay ());
		}
	}

	private IEnumerator SetImmersiveModeAfterDelay () {
		yield return new WaitForSeconds (1);
		SetImmersiveMode ();
	}

	private void SetImmersiveMode ()
	{
		// The using blocks release each Java reference after the call.
		using (var unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (var bridgeClass = new AndroidJavaClass ("com.ixdeno.unity.UnityBridge")) {
				using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
					DebugLogManager.Log ("ImmersiveModeScript+SetImmersiveMode: setting immersive mode.", DebugLogManager.LogLevel.Info, 1);
					bridgeClass.CallStatic ("setFullscreenView", currentActivity);
				}
			}
		}
	}

}
