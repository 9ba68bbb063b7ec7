/*
 * Whenever the dependencies are assigned, hands their color-theme changer to each theme button
 * configured in the inspector.
 */
using UnityEngine;



namespace Behaviours
{
	public class ColorThemeSelectShowRootBehaviour: AbstractColorThemeDependencyShowRootBehaviour
	{
	    #region Inspector
	    
	    [SerializeField]
		SetThemeOnClickBehaviour[] _themeButtons;
	    #endregion
	    
    	public override void OnColorThemeDependenciesSet (ColorThemeSelectionDependencies dependencies)
    	{
    	    foreach (var themeButton in _themeButtons)
    	    {
    	        // Every button receives the same changer instance.
    	        themeButton.ColorThemeChanger = dependencies.ColorThemeChanger;
    	    }
    	}
	}
}
