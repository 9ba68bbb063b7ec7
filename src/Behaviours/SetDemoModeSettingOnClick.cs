/*
 * Subscribes to the linked click component in Awake and looks up the lazily created settings
 * controller in Start. The settings reference is therefore set only from Start onward.
 */
using UnityEngine;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Language;
using SpheroUnityPlugin.Internal.Control;

namespace Behaviours
{
	public class SetDemoModeSettingOnClick : MonoBehaviour
	{
		[SerializeField]
		private SendEventOnClickBehaviour _clickBehaviour;
		private SettingsController _settings;

		private void Awake ()
		{
			_clickBehaviour.Clicked += HandleClicked;
		}

		private void Start ()
		{
			_settings = LazySingletonBehaviour<SettingsController>.Instance;
		}

		private void HandleClicked (object sender, System.EventArgs e)
		{

		}
	}
}
