/*
 * Condition that calls Evaluate on every signal-strength update from the connection monitor,
 * whatever strength the event carries. CleanupConditions unsubscribes so later updates no longer
 * reach it.
 */
using Connection;

namespace StagePresentation.Conditions
{
	public class OnProximityReported : AbstractCondition 
	{
		private IConnectionStateMonitor _stateMonitor;
	
		public OnProximityReported (IConnectionStateMonitor stateMonitor, int resolutionCode = 0) : base (resolutionCode)
		{
			_stateMonitor = stateMonitor;
			_stateMonitor.SignalStrengthUpdated += HandleSignalStrengthUpdated;
		}

		void HandleSignalStrengthUpdated (object sender, SignalStrengthEventArgs e)
		{
			Evaluate ();
		}

		protected override void CleanupConditions ()
		{
			if (_stateMonitor != null)
			{
				_stateMonitor.SignalStrengthUpdated -= HandleSignalStrengthUpdated;
			}
		}
	}
}
