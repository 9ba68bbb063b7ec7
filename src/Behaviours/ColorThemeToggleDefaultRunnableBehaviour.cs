/*
 * A toggle starts on only when the saved color theme equals the ThemeId of the linked set-theme
 * component; the toggle argument is ignored.
 */
using UnityEngine;

namespace Behaviours
{
	public class ColorThemeToggleDefaultRunnableBehaviour : AbstractToggleDefaultRunnable 
	{
		[SerializeField]
		private SetThemeOnClickBehaviour _theme;
		
		public override bool GetDefaultState(ToggleClickBehaviour toggle)
		{
			SettingsController controller = LazySingletonBehaviour<SettingsController>.Instance;
			return controller.ColorTheme == _theme.ThemeId;
		}
	}
}
