/*
 * Plays a looping moving sound while the joystick is driving. DriveStarted creates the source
 * through SoundPlayer on first use and replays that same source afterward. DriveEnded stops it,
 * and OnDestroy unsubscribes and destroys the source.
 */
using UnityEngine;

public class OllieFirmwareDrivingSound : MonoBehaviour
{
    #region Private Properties

    [SerializeField]
    private JoystickTouch m_joystickTouch;

    [SerializeField]
    private AudioClip m_movingAudio;

    private AudioSource m_audioSource;
    #endregion

    #region Private Methods

    private void Start()
    {
        if(m_joystickTouch != null)
        {
            m_joystickTouch.DriveStarted += HandleDriveStarted;
            m_joystickTouch.DriveEnded += HandleDriveEnded;
        }
    }

    private void OnDestroy()
    {
        if(m_joystickTouch != null)
        {
            m_joystickTouch.DriveStarted -= HandleDriveStarted;
            m_joystickTouch.DriveEnded -= HandleDriveEnded;
        }

        if(m_audioSource != null)
        {
            Destroy(m_audioSource);
        }
    }

    private void HandleDriveEnded (object sender, JoystickPositionEventArgs e)
    {
        // This relies on DriveStarted having created the source first; m_audioSource is null
        // before that.
        m_audioSource.Stop();
    }

    private void HandleDriveStarted (object sender, JoystickPositionEventArgs e)
    {
        if(m_audioSource == null)
        {
            // True sits where other callers pass their loop flag, so the source loops; it is kept
            // and replayed on later drives.
            m_audioSource = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_movingAudio, 1f, 1f, true);
        }

        else
        {
            m_audioSource.Play();
        }
    }
    #endregion

}
