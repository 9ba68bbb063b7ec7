/*
 * A stage view that forwards its own color-theme dependencies to the view instance it shows. The
 * instance's setter then passes them on to its hook.
 */
using UnityEngine;
using Behaviours;
using StagePresentation.Conditions;
using StagePresentation.Behaviours;

namespace Behaviours
{
	public class ColorThemeStageViewBehaviour : StagePresentation.Behaviours.AbstractStageViewBehaviour<AbstractColorThemeDependencyShowRootBehaviour>
	{
		/// <summary>
		/// Only OnShow reads this, so it has to be assigned before Show for the shown view to
		/// receive it.
		/// </summary>
		public ColorThemeSelectionDependencies ColorThemeSelectionDependencies { private get; set; }
		
		protected override void OnShow(AbstractColorThemeDependencyShowRootBehaviour viewInstance)
        	{
        		viewInstance.ColorThemeSelectionDependencies = this.ColorThemeSelectionDependencies;
        	}
	}
}
