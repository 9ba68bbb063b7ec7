/*
 * Met when the orientation singleton reports a change to any listed orientation; the handler
 * unhooks itself on that match, and ResetState fetches the singleton again and reattaches exactly
 * one handler.
 */
using System;
using UnityEngine;

public class OrientationChangedPlayConditionBehaviour : AbstractPresentationPlayConditionBehaviour {

	[SerializeField]
	private DeviceOrientation[] _supportedOrientations;

	private DeviceOrientationBehaviour _orientation;

	void Awake () {
		_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientation.OrientationChanged += HandleOrientationChanged;
	}

	void OnDestroy () {
		if (_orientation != null) {
			_orientation.OrientationChanged -= HandleOrientationChanged;
		}
	}

	public override void ResetState () {
		_orientation = LazySingletonBehaviour<DeviceOrientationBehaviour>.Instance;
		_orientation.OrientationChanged -= HandleOrientationChanged;
		_orientation.OrientationChanged += HandleOrientationChanged;
		IsMet = false;
	}

	void HandleOrientationChanged (object sender, OrientationChangedEventArgs e) {
		// Example: with LandscapeLeft and LandscapeRight listed, a change to Portrait does nothing
		// and keeps listening, while a change to LandscapeRight meets the condition.
		foreach (DeviceOrientation orientation in _supportedOrientations) {
			if (orientation == e.CurrentOrientation) {
				_orientation.OrientationChanged -= HandleOrientationChanged;
				IsMet = true;
				OnPlayConditionMet (EventArgs.Empty);
				break;
			}
		}
	}
}
