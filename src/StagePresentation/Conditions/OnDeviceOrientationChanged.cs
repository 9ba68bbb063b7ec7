/*
 * Condition that evaluates when the device orientation changes to the expected value. The expected
 * orientation is stored as an int and compared with the event's orientation cast to int.
 */
namespace StagePresentation.Conditions {
	public class OnDeviceOrientationChanged : AbstractCondition {
		private int _expectedOrientation;
		private IOrientationStateMonitor _orientationMonitor;

		public OnDeviceOrientationChanged(IOrientationStateMonitor orientationMonitor, int expectedOrientation, int resolutionCode = 0)
			: base(resolutionCode) {
			_orientationMonitor = orientationMonitor;
			_expectedOrientation = expectedOrientation;
			_orientationMonitor.OrientationChanged += HandleOrientationChanged;
		}

		private void HandleOrientationChanged(object sender, OrientationChangedEventArgs e) {
			// For example, an expected value of 3 matches only an event whose orientation enum has
			// underlying value 3. Changes to other orientations are ignored.
			if (_expectedOrientation == (int) e.CurrentOrientation) {
				Evaluate();
			}
		}

		protected override void CleanupConditions() {
			if (_orientationMonitor != null) {
				_orientationMonitor.OrientationChanged -= HandleOrientationChanged;
			}
		}
	}
}
