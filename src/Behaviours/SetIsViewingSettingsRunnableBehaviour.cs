/*
 * Writes a flag set in the inspector into the shared settings' IsViewingSettings each time Run is
 * called; Awake caches the settings first.
 */
using UnityEngine;

namespace Behaviours
{
	public class SetIsViewingSettingsRunnableBehaviour : AbstractRunnableBehaviour 
	{
		[SerializeField]
		private bool _isViewing;
		
		private SettingsController _settingsControl;
		
		void Awake()
		{
			_settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
		}

		public override void Run()
		{
			_settingsControl.IsViewingSettings = _isViewing;
		}
	}
}
