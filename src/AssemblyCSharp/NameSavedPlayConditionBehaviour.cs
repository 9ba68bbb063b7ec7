/*
 * Marks the condition met in Start when the settings report OllieHasBeenNamed, raising
 * PlayConditionMet once; ResetState only clears IsMet and does not check the setting again.
 */
using System;
using UnityEngine;



namespace AssemblyCSharp
{
  	public class NameSavedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {
  
		Settings.ISettings _settingsControl;
  
		[SerializeField]
    	private StagePresentation.Behaviours.ConditionResolution _expectedResolution;

  		void Start () {
  			_settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
  			if (_settingsControl.OllieHasBeenNamed) {
  				// play this lesson
          IsMet = true;
          OnPlayConditionMet (EventArgs.Empty);
  			}
  		}
  
    public override void ResetState () {
      IsMet = false;
    }
	}
}
