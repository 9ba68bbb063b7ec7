/*
 * Supplies an OnBluetoothStateChanged condition built from the inspector's Bluetooth state monitor
 * and the state to wait for. This lets one component type serve any target Bluetooth state.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnBluetoothStateChangedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnBluetoothStateChanged>
	{
		[SerializeField]
		private BluetoothStateMonitorBehaviour _bluetoothStateMonitor;

		[SerializeField]
		private BluetoothState _expectedState;

		protected override ICondition GetCondition()
		{
			return new global::StagePresentation.Conditions.OnBluetoothStateChanged(_bluetoothStateMonitor, _expectedState, 0);
		}
	}
}
