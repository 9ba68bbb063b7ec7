/*
 * Listens to a stage behaviour's Ended event and runs the configured runnable only when the
 * reported resolution code equals the expected resolution cast to int. Any other code is only
 * logged.
 */
using UnityEngine;

namespace StagePresentation.Behaviours {
	public class RunRunnableOnStageEndedBehaviour : MonoBehaviour {
		[SerializeField] private StageBehaviour _stage;
		[SerializeField] private ConditionResolution	_expectedResolution;
		[SerializeField] private AbstractRunnableBehaviour _runnable;


		private void Awake() {
			// Subscribes to the behaviour's own event, not the inner Stage, so it works whether or
			// not the stage has been created yet.
			_stage.Ended += HandleEnded;
		}

		private void OnDestroy() {
			// Unity's null check also catches a stage component that was destroyed first, so
			// unsubscribing is skipped then.
			if (_stage != null) {
				_stage.Ended -= HandleEnded;
			}
		}

		private void HandleEnded(object sender, StageEndedEventArgs e) {

			Debug.Log("Stage Ended with code: " + e.ResolutionCode);

			if (e.ResolutionCode == (int)_expectedResolution){
				_runnable.Run();
			}
		}
	}
}
