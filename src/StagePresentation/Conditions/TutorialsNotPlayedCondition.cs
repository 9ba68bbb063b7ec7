/*
 * Condition checked only once, in the constructor. It calls Evaluate at once if the settings say
 * tutorials should play, and it never looks at later changes.
 */
using Settings;

namespace StagePresentation.Conditions
{
    public class TutorialsNotPlayedCondition : AbstractCondition
    {
        private ISettings _settings;
        public TutorialsNotPlayedCondition(ISettings settings, int resolutionCode=0) : base(resolutionCode)
        {
            _settings = settings;
            if (_settings.ShouldPlayTutorials)
            {
                Evaluate();
            }
        }

        protected override void CleanupConditions()
        {
        }
    }
}
