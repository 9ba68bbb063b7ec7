/*
 * Supplies an OnDeviceOrientationChanged condition from the lazily obtained orientation singleton.
 * The inspector-chosen Unity DeviceOrientation is cast to its int value and passed as the
 * orientation to wait for.
 */
using UnityEngine;
using StagePresentation.Conditions;

namespace StagePresentation.Behaviours.Conditions
{
	public class OnDeviceOrientationChangedConditionBehaviour :
		AbstractConditionBehaviour<global::StagePresentation.Conditions.OnDeviceOrientationChanged>
	{
		[SerializeField]
		private DeviceOrientation _expectedOrientation;

		protected override ICondition GetCondition()
		{
			DeviceOrientationBehaviour deviceOrientationBehaviour = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
			return new global::StagePresentation.Conditions.OnDeviceOrientationChanged(deviceOrientationBehaviour, (int)_expectedOrientation, 0);
		}
	}
}
