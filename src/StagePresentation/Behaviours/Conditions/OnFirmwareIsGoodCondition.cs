/*
 * Supplies an OnFirmwareIsGood condition. The firmware update monitor comes from the connection
 * control singleton at the moment the condition is built, not from an inspector field.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnFirmwareIsGoodCondition :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnFirmwareIsGood>
	{
		protected override global::StagePresentation.Conditions.ICondition GetCondition()
		{
			FirmwareUpdating.IFirmwareUpdateMonitor firmwareUpdateMonitor = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;
			return new global::StagePresentation.Conditions.OnFirmwareIsGood(firmwareUpdateMonitor, 0);
		}
	}
}
