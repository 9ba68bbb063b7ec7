/*
 * When run, copies the inspector-set flag into ShouldPlayTutorials on the shared settings. The
 * singleton is fetched in Awake, so Run relies on Awake having run first.
 */
using UnityEngine;

namespace Behaviours
{
    public class SetShouldPlayTutorialsRunnableBehaviour : AbstractRunnableBehaviour
    {
        [SerializeField]
        private bool _shouldPlayTutorials;

        private SettingsController _settings;

        private void Awake()
        {
            this._settings = LazySingletonBehaviour<SettingsController>.Instance;
        }

        public override void Run ()
        {
            this._settings.ShouldPlayTutorials = this._shouldPlayTutorials;
        }
    }
}
