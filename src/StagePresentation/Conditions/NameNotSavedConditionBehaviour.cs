/*
 * Builds a NameNotSavedCondition from the settings controller singleton, fetched anew at each
 * build rather than kept in a field.
 */
using UnityEngine;
using SpheroUnityPlugin;
using StagePresentation.Behaviours;
using StagePresentation.Conditions;
using StagePresentation.Monitors;

namespace StagePresentation.Conditions
{
	public class NameNotSavedConditionBehaviour : AbstractConditionBehaviour<NameNotSavedCondition>
	{
		
		public NameNotSavedConditionBehaviour()
		{}
	
		protected override ICondition GetCondition ()
		{
			var settingsController = SettingsController.Instance;
        
			return new NameNotSavedCondition(settingsController);
		}
	}
}
