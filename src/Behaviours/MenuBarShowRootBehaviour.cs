/*
 * The show root for the menu bar. It holds the color-theme selection dependencies and passes them
 * on to both the standard and the custom theme views.
 */
using UnityEngine;

namespace Behaviours
{
    public class MenuBarShowRootBehaviour : AbstractShowRootBehaviour<MenuBarShowRootBehaviour>
    {
        [SerializeField] private ColorThemeStageViewBehaviour _colorThemeView;
        [SerializeField] private ColorThemeStageViewBehaviour _customThemeView;

        private ColorThemeSelectionDependencies _colorThemeSelectionDependencies;
		
        public ColorThemeSelectionDependencies ColorThemeSelectionDependences
        {
            get
            {
                return _colorThemeSelectionDependencies;
            }
            // The setter stores the value and also pushes it into both theme views, so the two
            // views always share the same dependencies. Views swapped in later do not receive it
            // until it is set again.
            set
            {
                _colorThemeSelectionDependencies = value;
                _colorThemeView.ColorThemeSelectionDependencies = _colorThemeSelectionDependencies;
                _customThemeView.ColorThemeSelectionDependencies = _colorThemeSelectionDependencies;
            }
        }
    }
}
