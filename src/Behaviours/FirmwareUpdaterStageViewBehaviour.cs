/*
 * When shown, fetches the firmware update monitor from the connection control singleton and
 * assigns it to the view, which runs the view's OnFirmwareUpdaterSet hook.
 */
using StagePresentation.Behaviours;

namespace Behaviours
{
	public class FirmwareUpdaterStageViewBehaviour : AbstractStageViewBehaviour<FirmwareUpdaterShowRootBehaviour>
	{

		protected override void OnShow(FirmwareUpdaterShowRootBehaviour viewInstance)
		{
			FirmwareUpdating.IFirmwareUpdateMonitor firmwareUpdateMonitor = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;
			viewInstance.FirmwareUpdater = firmwareUpdateMonitor;
		}
	}
}
