/*
 * Condition met when the watched stage ends with a resolution code equal to expectedCode; endings
 * with any other code are ignored. The expected code is separate from this condition's own
 * resolution code, which goes to the base.
 */
namespace StagePresentation.Conditions
{
    public class StageEnded : AbstractCondition
    {
        private int _expectedCode;
		private Stage _stage;
        public StageEnded(Stage stage, int expectedCode = 0, int resolutionCode = 0) : base (resolutionCode)
        {
			_stage = stage;
            _stage.Ended += HandleEnded;
            _expectedCode = expectedCode;
        }

        void HandleEnded(object sender, StageEndedEventArgs e)
        {
            if (e.ResolutionCode == _expectedCode)
            {
                Evaluate();
            }
        }

        protected override void CleanupConditions()
        {
            if (_stage != null)
            {
                _stage.Ended -= HandleEnded;
            }
        }
    }
}
