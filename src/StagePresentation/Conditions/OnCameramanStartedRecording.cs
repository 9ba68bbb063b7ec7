/*
 * Condition that watches recording status changes and evaluates only when the new status says
 * recording is on. Status changes to not recording are ignored.
 */
using StuntCam;
using StuntCam.Behaviours;

namespace StagePresentation.Conditions {
	public class OnCameramanStartedRecording : AbstractCondition{

		private IRecordingStatusListener _listener;

		public OnCameramanStartedRecording(IRecordingStatusListener listener, int resolutionCode = 0) : base(resolutionCode) {
			_listener = listener;
			_listener.RecordingStatusChanged += HandleRecordingStatusChanged;
		}

		private void HandleRecordingStatusChanged(object sender, CameramanRecordingEventArgs e) {
            // Only a change to recording calls Evaluate, and that change is logged. Repeated
            // recording notifications each evaluate again.
            if (e.IsRecording) {
                DebugLogManager.Log("OnCameramanStartedRecording+Cameraman Started Recording", DebugLogManager.LogLevel.Info, 1u);
                Evaluate();
            }
		}

		protected override void CleanupConditions() {
			if (_listener != null){
				_listener.RecordingStatusChanged -= HandleRecordingStatusChanged;
			}
		}
	}
}
