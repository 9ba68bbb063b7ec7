/*
 * Supplies an OnFirmwareUpdateStarted condition. The firmware update monitor is read from the
 * connection control singleton each time GetCondition runs, not set in the inspector.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnFirmwareUpdateStartedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnFirmwareUpdateStarted>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			FirmwareUpdating.IFirmwareUpdateMonitor firmwareUpdateMonitor = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;
			return new global::StagePresentation.Conditions.OnFirmwareUpdateStarted(firmwareUpdateMonitor, 0);
		}
	}

}
