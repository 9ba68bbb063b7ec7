/*
 * Condition with no event source: it is evaluated only when a caller invokes Start, and it has
 * nothing to clean up.
 */
namespace StagePresentation.Conditions
{
    public class StartManually : AbstractCondition
    {
        public StartManually(int resolutionCode = 0) : base(resolutionCode)
        {
        }

        public void Start()
        {
            Evaluate();
        }

        protected override void CleanupConditions()
        {
        }
    }
}
