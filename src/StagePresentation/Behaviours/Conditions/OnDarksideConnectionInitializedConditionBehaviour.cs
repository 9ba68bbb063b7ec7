/*
 * Supplies an OnDarksideConnectionInitialized condition over the connection control behaviour
 * assigned in the inspector. That control is passed to the condition as the initialization source
 * it observes.
 */
using UnityEngine;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDarksideConnectionInitializedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDarksideConnectionInitialized>
	{
		[SerializeField]
		private ConnectionControlBehaviour _initializationMonitor;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnDarksideConnectionInitialized(_initializationMonitor, 0);
		}
	}

}
