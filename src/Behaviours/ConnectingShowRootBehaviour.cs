/*
 * Drives the connecting screen's label and progress slider once a firmware update monitor arrives
 * through the base class hook. The label starts on the connecting key and switches to the
 * initializing key when firmware is reported good. The same monitor is handed to the slider, which
 * moves to its second phase on that event.
 */
using FirmwareUpdating;
using UnityEngine;

namespace Behaviours
{
	public class ConnectingShowRootBehaviour : FirmwareUpdaterShowRootBehaviour
	{
		[SerializeField]
		private LabelLocalizerBehavior _labelLocalizer;

		[SerializeField]
		private ConnectingSliderBehaviour _connectingSlider;

		[SerializeField]
		private string _connectingKey = "LIFECYCLE_CONNECTING";

		[SerializeField]
		private string _initializingKey = "LIFECYCLE_INITIALIZING";

		private IFirmwareUpdateMonitor _firmwareUpdater;

		private void Start()
		{
			_labelLocalizer.Key = _connectingKey;
		}

		/// <summary>
		/// Each call subscribes again and keeps only the latest monitor for unsubscribing in
		/// OnDestroy.
		/// </summary>
		protected override void OnFirmwareUpdaterSet(IFirmwareUpdateMonitor firmwareUpdater)
		{
			_firmwareUpdater = firmwareUpdater;
			_firmwareUpdater.FirmwareIsGood += HandleFirmwareIsGood;
			// The monitor has to be assigned before StartSlider, which subscribes to it.
			_connectingSlider.FirmwareUpdateMonitor = _firmwareUpdater;
			_connectingSlider.StartSlider();
		}

		private void HandleFirmwareIsGood(object sender, FirmwareIsGoodEventArgs e)
		{
			_labelLocalizer.Key = _initializingKey;
		}

		private void OnDestroy()
		{
			if (_firmwareUpdater != null)
			{
				_firmwareUpdater.FirmwareIsGood -= HandleFirmwareIsGood;
			}
		}
	}
}
