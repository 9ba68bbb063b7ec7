/*
 * Condition that watches recording status changes and evaluates only when the new status says
 * recording is off. Changes to recording are ignored; the listener must be non-null at
 * construction.
 */
using StuntCam;
using StuntCam.Behaviours;

namespace StagePresentation.Conditions {
	public class OnCameramanStoppedRecording : AbstractCondition{

		private IRecordingStatusListener _listener;

		public OnCameramanStoppedRecording(IRecordingStatusListener listener, int resolutionCode = 0) : base(resolutionCode) {
			_listener = listener;
			_listener.RecordingStatusChanged += HandleRecordingStatusChanged;
		}

		private void HandleRecordingStatusChanged(object sender, CameramanRecordingEventArgs e) {
			if (!e.IsRecording) {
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
