/*
 * Plays the teaser movie full screen, without scaling, when Play is called. Awake must have run
 * before Play, because Play reads the settings controller cached there.
 */
using UnityEngine;

public class PlayVideoOnFirstRunBehaviour : MonoBehaviour
{
    private SettingsController _settingsController;

    private void Awake()
    {
        _settingsController = SettingsController.Instance;
    }

    public void Play()
    {
        PlayVideo();

        if (_settingsController.IsFirstRun)
        {
        }
    }

    private void PlayVideo()
    {
        Handheld.PlayFullScreenMovie("OllieTeaser.mp4", new Color(0, 0, 0, 255), FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.None);
    }
}
