/*
 * Marks a presentation's play condition as met when the shared tutorial setting matches a
 * configured flag; the result is recomputed on every evaluation, so there is no state to reset.
 */
using UnityEngine;

namespace Behaviours
{
    /// <summary>
    /// A Presentation play condition based on a game setting.
    /// </summary>
    public class PlayTutorialSettingPresentationConditionBehaviour : AbstractPresentationPlayConditionBehaviour {
        #region Member Data
        private SettingsController  _settings;

        /// <summary>
        /// When false, the condition is met only while tutorials are turned off.
        /// </summary>
        [SerializeField] bool _playWhenTrue = true;
        #endregion // Member Data

        #region MonoBehavior Methods
        private void Awake() {
            _settings = LazySingletonBehaviour<SettingsController>.Instance;
        }
        #endregion // MonoBehavior Methods

        #region Overrides
        protected override void OnEvaluateCondition() {
            // Extra logging runs only for the object named MainPresentation, and the result is
            // recomputed for the assignment below.
            if ( gameObject.name == "MainPresentation" ) {
                DebugLogManager.Log ("PlayTutorialSettingPresentationConditionBehaviour+OnEvaluateCondition: " + ShouldBeMet(), DebugLogManager.LogLevel.Info, 1);
            }
            IsMet = ShouldBeMet();
        }

        private bool ShouldBeMet(){
            return _settings.ShouldPlayTutorials == _playWhenTrue;
        }

        public override void ResetState() {}
        #endregion // Overrides
    }
}
