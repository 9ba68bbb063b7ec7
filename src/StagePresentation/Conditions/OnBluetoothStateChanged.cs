/*
 * Condition that listens to Bluetooth adapter state changes and evaluates only when the new state
 * matches the expected one. Every change is logged before the comparison. The expected state is
 * reduced to a single flag: Enabled means an enabled adapter, and any other state value means a
 * disabled adapter.
 */
using Connection;

namespace StagePresentation.Conditions {
	public class OnBluetoothStateChanged : AbstractCondition {
		private IBluetoothStateMonitor _stateMonitor;
		private BluetoothState _expectedState;

		public OnBluetoothStateChanged(IBluetoothStateMonitor monitor, BluetoothState expectedState, int resolutionCode = 0) : base(resolutionCode) {
			_stateMonitor = monitor;
			_stateMonitor.BluetoothStateChanged += HandleBluetoothStateChanged;
			_expectedState = expectedState;
		}

		private void HandleBluetoothStateChanged(object sender, BluetoothStateEventArgs e) {
			DebugLogManager.Log("OnBluetoothStateChanged+HandleBluetoothStateChanged: enabled: " + e.IsAdapterEnabled, DebugLogManager.LogLevel.Info, 1u);
			// The match is checked on every event, so repeated notifications of the matching state
			// each call Evaluate again.
			if (IsStateTheExpectedState(e.IsAdapterEnabled)) {
				DebugLogManager.Log("OnBluetoothStateChanged+HandleBluetoothStateChanged: evaluating", DebugLogManager.LogLevel.Info, 1u);
				Evaluate();
			}
		}

		/// <summary>
		/// With expected Enabled, an event with enabled true gives true == true and matches. With
		/// any other expected state, the event must carry enabled false, giving false == false.
		/// </summary>
		private bool IsStateTheExpectedState(bool isAdapterEnabled) {
			return isAdapterEnabled == IsExpectingEnabledState();
		}

		private bool IsExpectingEnabledState() {
			return _expectedState == BluetoothState.Enabled;
		}

		protected override void CleanupConditions() {
			if (_stateMonitor != null) {
				_stateMonitor.BluetoothStateChanged -= HandleBluetoothStateChanged;
			}
		}
	}
}
