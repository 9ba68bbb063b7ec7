/*
 * At startup this loads a scene by platform: on iPhone or in the editor it picks the darkside or
 * classic scene from the stored setting about the last connected robot, and elsewhere it always
 * loads "MainMenuScene".
 */
using UnityEngine;
using Settings;

namespace Behaviours
{
    public class LoadInitialSceneSelectiveForPlatform : MonoBehaviour
    {
        [SerializeField]
        private string _classicScene;

        [SerializeField]
        private string _darksideScene;

        private SettingsController _settings;

        private void Awake()
        {
            _settings = LazySingletonBehaviour<SettingsController>.Instance;
            // Because the editor takes this branch, the selective path runs without a device.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor)
            {
                if (_settings.PreviouslyConnectedRobotWasDarkside)
                {
                    Application.LoadLevel(_darksideScene);
                }
                else
                {
                    Application.LoadLevel(_classicScene);
                }
            }
            else
            {
                Application.LoadLevel("MainMenuScene");
            }
        }
    }
}
