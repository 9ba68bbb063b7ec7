using UnityEngine;

namespace Behaviours
{
	/// <summary>
	/// Sets _settingsControl.IsUpdatingFirmware with _isUpdating When behaviour is run.
	/// </summary>
	public class SetIsUpdatingFirmwareRunnableBehaviour : AbstractRunnableBehaviour 
	{
		/// <summary>
		/// Value written on Run, so one instance can set the flag on and another set it off.
		/// </summary>
		[SerializeField]
		private bool _isUpdating;

		private SettingsController _settingsControl;

		private void Awake()
		{
			// Cached in Awake, so Run must not be called before this object has woken.
			_settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
		}

		/// <summary>
		/// Run this behaviour.
		/// </summary>
		public override void Run()
		{
			_settingsControl.IsUpdatingFirmware = _isUpdating;
		}
	}
}
