/*
 * Supplies an OnCameramanStoppedRecording condition bound to the inspector-assigned recording
 * behaviour. This is the counterpart of the started-recording condition component.
 */
using UnityEngine;
using StuntCam.Behaviours;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnCameramanStoppedRecordingConditionBehaviour : 
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnCameramanStoppedRecording>
	{
		[SerializeField]
		private CameramanRecordingBehaviour _recordingBehaviour;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnCameramanStoppedRecording(_recordingBehaviour, 0);
		}
	}

}
