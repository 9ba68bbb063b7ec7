/*
 * After a stage presentation ends, this loads one of two scenes set in the inspector. The scene is
 * picked by whether the settings say the previously connected robot was a darkside one, and it
 * loads asynchronously or blocking according to _loadAsync.
 */
using UnityEngine;
using StagePresentation.Behaviours;
using Settings;
using StagePresentation;

namespace AssemblyCSharp
{
    public class LoadSceneSelectiveOnPresentationEndedBehaviour : MonoBehaviour
    {
        [SerializeField]
        private StageBehaviour _presentation;

        [SerializeField]
        private string _classicScene;

        [SerializeField]
        private string _darksideScene;

        [SerializeField]
        private bool _loadAsync;

        private SettingsController _settings;

        private void Awake()
        {
            // _presentation must be assigned in the inspector, otherwise this dereference throws
            // in Awake.
            _presentation.Ended += HandleEnded;
            _settings = LazySingletonBehaviour<SettingsController>.Instance;
        }

        private void HandleEnded(object sender, StageEndedEventArgs e)
        {
            // The flag is read when the presentation ends, not in Awake, so a change to the
            // setting during the presentation still decides the scene.
            if (_settings.PreviouslyConnectedRobotWasDarkside)
            {
                LoadDarkside();
            }
            else
            {
                LoadClassic();
            }
        }

        private void LoadDarkside()
        {
            if (_loadAsync)
            {
                Application.LoadLevelAsync(_darksideScene);
            }
            else
            {
                Application.LoadLevel(_darksideScene);
            }
        }

        private void LoadClassic()
        {
            if(_loadAsync)
            {
                Application.LoadLevelAsync(_classicScene);
            }
            else
            {
                Application.LoadLevel(_classicScene);
            }
        }
    }
}
