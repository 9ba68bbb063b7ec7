/*
 * Supplies an OnConnectionInitialized condition over the connection control behaviour assigned in
 * the inspector. The darkside variant takes the same kind of control.
 */
using UnityEngine;

namespace StagePresentation.Behaviours
{
	public class OnConnectionInitializedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnConnectionInitialized>
	{
		[SerializeField]
		private ConnectionControlBehaviour _initializationMonitor;

		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnConnectionInitialized(_initializationMonitor, 0);
		}
	}
}
