/*
 * Builds a condition that compares the platform the app is running on, read fresh at each build,
 * with the platform chosen in the inspector.
 */
using UnityEngine;

namespace StagePresentation.Behaviours.Conditions
{
	public class ApplicationPlatformConditionBehaviour: AbstractConditionBehaviour<StagePresentation.Conditions.ApplicationPlatformCondition>
	{
        [SerializeField]
		private RuntimePlatform _expectedPlatform;
		
		private RuntimePlatform _currentPlatform;
        
		protected override StagePresentation.Conditions.ICondition GetCondition ()
		{
			// Captured when the condition is built and kept in the field.
			_currentPlatform = UnityEngine.Application.platform;
            
			return new StagePresentation.Conditions.ApplicationPlatformCondition(_currentPlatform, _expectedPlatform);
		}
	}
}
