/*
 * Base for show roots that need a firmware update monitor. Assigning FirmwareUpdater stores it
 * first and then calls the subclass hook, so the protected getter already returns the new value
 * inside that hook.
 */
using FirmwareUpdating;

namespace Behaviours
{
	public abstract class FirmwareUpdaterShowRootBehaviour :
		AbstractShowRootBehaviour<FirmwareUpdaterShowRootBehaviour>
	{
		private IFirmwareUpdateMonitor _firmwareUpdater;

		public IFirmwareUpdateMonitor FirmwareUpdater
		{
			protected get
			{
				return _firmwareUpdater;
			}
			set
			{
				_firmwareUpdater = value;
				OnFirmwareUpdaterSet(value);
			}
		}

		protected abstract void OnFirmwareUpdaterSet(IFirmwareUpdateMonitor firmwareUpdateMonitor);
	}
}
