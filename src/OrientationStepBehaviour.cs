/*
 * Shows an orientation root and starts listening when the step starts, then dismisses the root,
 * stops listening and ends the step once the device turns to a listed orientation.
 */
using System;
using UnityEngine;

public class OrientationStepBehaviour : AbstractStepBehaviour {

	[SerializeField]
	private DeviceOrientation[] _supportedOrientations;

	[SerializeField]
	private ShowRootBehaviour _orientationPrefab;

	private ShowRootBehaviour _orientationInstance;

	private DeviceOrientationBehaviour _orientation;

	void Awake () {
		_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
	}

	protected override void OnStartStep () {
		if (_orientationInstance == null) {
			_orientation.OrientationChanged += HandleOrientationChanged;
			_orientationInstance = _orientationPrefab.Show ();
		}
	}

	void HandleOrientationChanged (object sender, OrientationChangedEventArgs e) {
		foreach (DeviceOrientation orientation in _supportedOrientations) {
			if (orientation == e.CurrentOrientation) {
				
				if (_orientationInstance != null) {
					_orientation.OrientationChanged -= HandleOrientationChanged;
					_orientationInstance.Dismiss ();
					_orientationInstance = null;
				}
				// Ended fires on any matching change that reaches here, even after the root is
				// gone; break keeps a list with duplicates from ending the step twice.
				OnEnded (EventArgs.Empty);
				break;
			}
		}
	}
}
