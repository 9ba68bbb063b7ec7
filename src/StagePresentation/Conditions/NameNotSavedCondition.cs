/*
 * Condition checked once, at construction. If settings report that the name has not been given,
 * Evaluate runs immediately. No preconditions or Met handlers can be attached yet, so only IsMet
 * becomes true.
 */
using Settings;

namespace StagePresentation.Conditions {
    public class NameNotSavedCondition : AbstractCondition {
        private ISettings _settings;

        public NameNotSavedCondition(ISettings settings, int resolutionCode = 0) : base(resolutionCode) {
            _settings = settings;
            if (!_settings.OllieHasBeenNamed){
                Evaluate();
            }
        }

        protected override void CleanupConditions() {
        }
    }
}
