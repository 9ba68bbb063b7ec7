/*
 * In Unity's Start, triggers the referenced manual condition, so it begins as soon as this object
 * starts.
 */
using UnityEngine;
using StagePresentation.Behaviours.Conditions;

namespace StagePresentation.Behaviours
{
	public class StartManualConditionOnStartBehaviour : MonoBehaviour
	{
		[SerializeField]
		private StartManuallyConditionBehaviour _startManuallyCondition;

		private void Start()
		{
			_startManuallyCondition.StartCondition();
		}
	}
}
