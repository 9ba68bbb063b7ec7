/*
 * Condition that starts the given timer with the given delay as soon as it is constructed, and
 * calls Evaluate when the timer raises Finished.
 */
namespace StagePresentation.Conditions 
{
	public class OnTimerExpired : AbstractCondition 
	{
		private ITimer _timer;
		public OnTimerExpired (ITimer timer, float delay, int resolutionCode = 0) : base (resolutionCode)
		{
			_timer = timer;
			_timer.StartTimer (delay);
			_timer.Finished += HandleFinished;
		}

		void HandleFinished (object sender, System.EventArgs e)
		{
			Evaluate ();
		}
	
		protected override void CleanupConditions ()
		{
			if (_timer != null)
			{
				_timer.Finished -= HandleFinished;
			}
		}
	}
}
