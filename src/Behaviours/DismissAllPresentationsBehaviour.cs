using Connection.AppLifecycleMonitor;
using System;
using UnityEngine;


namespace Behaviours {
	/// <summary>
	/// Dismiss all presentations make sure that when the app enters the background that the
	/// 
	/// presentation exits cleanly.  Some presentations will be dependent on a device calibration in order to be able to restart
	/// and if the user backgrounds the app without finishing the calibration it causes problems
	/// </summary>
	public class DismissAllPresentationsBehaviour : MonoBehaviour {

		[SerializeField]
		private AppLifecycleStateMonitorBehaviour _appLifecycle;

		void Awake() {
			_appLifecycle.Backgrounded += HandleBackgrounded;
		}

		void HandleBackgrounded (object sender, EventArgs e) {
			ResetPresentationState ();
		}

		void OnDestroy() {
			if (_appLifecycle != null) {
				_appLifecycle.Backgrounded -= HandleBackgrounded;
			}
		}

		/// <summary>
		/// Conditions are re-armed only while tutorials are enabled, but overlays are dismissed
		/// either way.
		/// </summary>
		void ResetPresentationState () {
			if (LazySingletonBehaviour<SettingsController>.Instance.ShouldPlayTutorials) {
				ResetAllConditionalPlayBehaviours ();
			}
		
			DismissShowRootInstances ();
		}

		void DismissShowRootInstances () {
			// Finds only active objects, so inactive roots keep their state.
			AbstractShowRootBehaviour[] presentationRoots = FindObjectsOfType <AbstractShowRootBehaviour> ();
			for(int i = 0; i < presentationRoots.Length; i++) {
				presentationRoots [i].Dismiss ();
				presentationRoots [i] = null;
			}
		}

		/// <summary>
		/// Clears play flags and conditions so each lesson can replay after the app comes back to
		/// the foreground.
		/// </summary>
		void ResetAllConditionalPlayBehaviours () {
			ConditionalPlayPresentationBehaviour[] conditionals = FindObjectsOfType <ConditionalPlayPresentationBehaviour> ();
			for (int i = 0; i < conditionals.Length; i++) {
				conditionals[i].ResetConditions ();
			}

			// Orientation lockers are reset as well so their conditions are listened to again.
			ConditionalLockOrientationAfterPresentationBehaviour[] lockers = FindObjectsOfType <ConditionalLockOrientationAfterPresentationBehaviour> ();
			for(int i = 0; i < lockers.Length; i++) {
				lockers[i].Reset ();
			}
		}
	}
}
