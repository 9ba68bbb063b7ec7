/*
 * Condition met when the watched stage starts. It is met at once, or, when a timer is supplied,
 * after the timer started with _delay finishes. The two-argument constructor builds the timer-less
 * form with a given resolution code. CleanupConditions detaches from both the timer and the stage.
 */
using System;

namespace StagePresentation.Conditions
{
    public class StageStarted : AbstractCondition
    {
        private ITimer _timer;
        private float _delay;
		private Stage _stage;

		public StageStarted(Stage stage, int resolutionCode) : this(stage, null, 0f, resolutionCode)
		{
		}

		public StageStarted(Stage stage, ITimer timer = null, float delay = 0f, int resolutionCode = 0) : base(resolutionCode)
        {
	        _stage = stage;
            _stage.Started += HandleStarted;
            _delay = delay;
            if (timer != null)
            {
                _timer = timer;
                _timer.Finished += HandleFinished;
            }
        }

        void HandleFinished(object sender, EventArgs e)
        {
            Evaluate();
        }

        void HandleStarted(object sender, EventArgs e)
        {
            if (_timer != null)
            {
                // Every start of the stage restarts the timer, and Evaluate then comes from
                // HandleFinished.
                _timer.StartTimer(_delay);
            }
            else
            {
                Evaluate();
            }
        }

        protected override void CleanupConditions()
        {
            if (_timer != null)
            {
                _timer.Finished -= HandleFinished;
            }

            if (_stage != null)
            {
				_stage.Started -= HandleStarted;
			}
        }
    }
}
