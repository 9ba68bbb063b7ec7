/*
 * Supplies an OnFirmwareUnableToUpdate condition. The firmware update monitor is read from the
 * connection control singleton each time GetCondition runs, not set in the inspector.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnFirmwareUnableToUpdateConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnFirmwareUnableToUpdate>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			FirmwareUpdating.IFirmwareUpdateMonitor firmwareUpdateMonitor = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;
			return new global::StagePresentation.Conditions.OnFirmwareUnableToUpdate(firmwareUpdateMonitor, 0);
		}
	}
}
