/*
 * Passes theme selection dependencies to two child behaviours. The mode toggle gets the sender and
 * theme changer, while the color setter gets the connection singleton's message queue.
 */
using UnityEngine;

namespace Behaviours
{
	public class CustomThemeSelectShowRootBehaviour :
		AbstractColorThemeDependencyShowRootBehaviour
	{
		[SerializeField]
		private CustomThemeModeToggleBehaviour _customThemeMode;

		[SerializeField]
		private SetCustomThemeColorBehaviour _customThemeColor;

		public override void OnColorThemeDependenciesSet(ColorThemeSelectionDependencies dependencies)
		{
			_customThemeMode.OvalSender = dependencies.OvalSender;
			_customThemeMode.ThemeChanger = dependencies.ColorThemeChanger;
			// This ignores dependencies.OvalSender and reads the shared queue from the singleton
			// instead.
			_customThemeColor.OvalSender = SingletonBehaviour<ConnectionControlSingleton>.Instance.MessageQueue;
		}
	}
}
