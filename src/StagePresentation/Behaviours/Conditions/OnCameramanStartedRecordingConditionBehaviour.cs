/*
 * Supplies an OnCameramanStartedRecording condition bound to the recording behaviour set in the
 * inspector. It pairs with the stopped-recording condition component, which watches the same kind
 * of behaviour.
 */
using UnityEngine;
using StagePresentation.Conditions;
using StuntCam.Behaviours;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnCameramanStartedRecordingConditionBehaviour : 
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnCameramanStartedRecording>
	{
		[SerializeField]
		private CameramanRecordingBehaviour _recordingBehaviour;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnCameramanStartedRecording(_recordingBehaviour, 0);
		}
	}

}
