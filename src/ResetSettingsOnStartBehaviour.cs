/*
 * At Start, optionally resets all settings, sets the play count to 1 and turns tutorials off on
 * the settings singleton, each step switched by its own serialized flag.
 */
using UnityEngine;

public class ResetSettingsOnStartBehaviour : MonoBehaviour 
{
    [Tooltip("If this is set, it will reset the settings on start. Uncheck this to not do this thing.")]
    [SerializeField]
    private bool _doesResetSettings;

    [Tooltip("If this is set, it will reset the number of plays on start. Uncheck this to not do this thing.")]
    [SerializeField]
    private bool _doesResetNumberOfPlays;

    [SerializeField]
    private bool _shouldSkipTutorials;

    private void Start()
    {
        if (_doesResetSettings)
        {
            LazySingletonBehaviour<SettingsController>.Instance.ResetSettings();
        }

        // These steps run after ResetSettings, so the play count and tutorial flag override
        // whatever the reset left.
        if (_doesResetNumberOfPlays)
        {
            LazySingletonBehaviour<SettingsController>.Instance.NumberOfPlays = 1;
        }

        if (_shouldSkipTutorials)
        {
            LazySingletonBehaviour<SettingsController>.Instance.ShouldPlayTutorials = false;
        }
    }
}
