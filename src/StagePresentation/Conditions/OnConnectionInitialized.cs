/*
 * Condition that evaluates when a connection initializes, except when the initialization event
 * reports IsDarkside. Those events are left to the separate Darkside condition. The monitor must
 * be non-null at construction.
 */
using Connection;

namespace StagePresentation.Conditions {
	public class OnConnectionInitialized : AbstractCondition{
		
		private IConnectionInitializationMonitor _initializationMonitor;

		public OnConnectionInitialized(IConnectionInitializationMonitor initializationMonitor, int resolutionCode = 0) : base(resolutionCode) {
			_initializationMonitor = initializationMonitor;
			_initializationMonitor.Initialized += HandleInitialized;
		}

		private void HandleInitialized(object sender, ConnectionInitializedEventArgs e) {
			if (!e.IsDarkside)
			{
				Evaluate();
			}
		}


		protected override void CleanupConditions() {
			if (_initializationMonitor != null){
				_initializationMonitor.Initialized -= HandleInitialized;
			}
		}
	}
}
