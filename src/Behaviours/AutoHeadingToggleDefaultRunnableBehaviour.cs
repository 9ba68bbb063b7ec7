/*
 * Gives a toggle its default state from the settings controller's auto-heading flag, read fresh on
 * every call.
 */
using UnityEngine;

namespace Behaviours
{
	public class AutoHeadingToggleDefaultRunnableBehaviour : AbstractToggleDefaultRunnable
	{
		public override bool GetDefaultState(ToggleClickBehaviour toggle)
		{
			SettingsController controller = LazySingletonBehaviour<SettingsController>.Instance;
			return controller.DoesAutoHeadingAdjust;
		}
	}
}
