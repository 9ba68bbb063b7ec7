/*
 * On show, passes the peripheral data share control's DataShare and then the control itself as the
 * listener, so OnShareableSet runs before OnListenerSet.
 */
using DataShare.Behaviours;
using UnityEngine;

namespace StagePresentation.Behaviours
{
	public class DataShareableStageViewBehaviour :
		AbstractStageViewBehaviour<DataShareableShowRootBehaviour>
	{
		[SerializeField]
		private PeripheralDataShareControlBehaviour _dataShareControl;

		protected override void OnShow(DataShareableShowRootBehaviour viewInstance)
		{
			viewInstance.DataShare = _dataShareControl.DataShare;
			viewInstance.PeripheralToCentralListener = _dataShareControl;
		}
	}
}
