/*
 * Drives gameplay audio from trick, score and joystick events. Start caches SoundPlayer and
 * subscribes to TrickControlBehaviour and JoystickTouch events, and OnDestroy removes those
 * subscriptions. Starting a trick plays a random landing or aerial clip and starts a chain
 * build-up clip on its own source if none is held. Update watches that source and, once it passes
 * 60% of its samples, starts a background clip. EndChainAudio and StopJumpTrickAudio stop their
 * sources and clear the references so the sounds can start again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DriveSounds : MonoBehaviour
{
    #region Private Properties

    [SerializeField]
    private TrickControlBehaviour m_trickControl;

    [SerializeField]
    private JoystickTouch m_joystickTouch;

    /// <summary>
    /// Each handler picks one clip at random from these lists, and it skips null or empty lists.
    /// </summary>
    [SerializeField]
    private List<AudioClip> m_chainEndSound;

    [SerializeField]
    private List<AudioClip> m_newTrickSound;

    [SerializeField]
    private List<AudioClip> m_jumpTrickSound;

    [SerializeField]
    private List<AudioClip> m_newHighScoreSound;

    [SerializeField]
    private List<AudioClip> m_scoreUpdatedSound;

    [SerializeField]
    private List<AudioClip> m_jumpEndSound;

    [SerializeField]
    private AudioClip m_chainBuildUpSound;

    [SerializeField]
    private AudioClip m_chainBGMSound;

    [SerializeField]
    private AudioClip m_chainEndPreamble;

    [SerializeField]
    private AudioClip m_startDrivingSound;

    /// <summary>
    /// These references double as state: a non-null build-up source means the build-up has started,
    /// and a non-null BGM source stops Update from starting the BGM again.
    /// </summary>
    private AudioSource m_buildUpAudioSource;

    private AudioSource m_bgmAudioSource;

    private AudioSource m_jumpTrickSource;

    private SoundPlayer m_soundPlayer;
    #endregion

    #region Private Methods

    private void Start()
    {
        m_soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;

        if(m_trickControl != null)
        {
            m_trickControl.TrickOccured += TrickEnded;
            m_trickControl.TrickStarted += TrickStarted;
            m_trickControl.ScoreUpdated += ScoreUpdated;
            m_trickControl.ChainInProgressWithNewHighScore += NewHighScore;

        }

        if(m_joystickTouch != null)
        {
            m_joystickTouch.DriveStarted += HandleDriveStarted;
        }
    }

    private void HandleDriveStarted (object sender, JoystickPositionEventArgs e)
    {
        if(m_startDrivingSound != null)
        {
            m_soundPlayer.PlaySound(m_startDrivingSound);
        }
    }

    private void Update()
    {
        if(m_buildUpAudioSource != null && m_buildUpAudioSource.clip != null && m_bgmAudioSource == null)
        {
            // Progress is timeSamples over total samples. For a 100000-sample clip at sample 61000
            // this gives 0.61, which passes the 0.6 threshold. Casting to float avoids integer
            // division, which would give 0.
            float progressPercent = (float)m_buildUpAudioSource.timeSamples / (float)m_buildUpAudioSource.clip.samples;
            if(progressPercent > .6)
            {
                StartChainBGM();
            }
        }
    }

    private void OnDestroy()
    {
        if(m_trickControl != null)
        {
            m_trickControl.TrickOccured -= TrickEnded;
            m_trickControl.TrickStarted -= TrickStarted;
            m_trickControl.ScoreUpdated -= ScoreUpdated;
            m_trickControl.ChainInProgressWithNewHighScore -= NewHighScore;
        }

        if(m_joystickTouch != null)
        {
            m_joystickTouch.DriveStarted -= HandleDriveStarted;
        }
    }

    private void StartChainBGM()
    {
        if(m_bgmAudioSource == null && m_chainBGMSound != null)
        {
            // The second argument is the volume, the same slot other callers fill with their
            // default volume, so the BGM plays at 0.6.
            m_bgmAudioSource = m_soundPlayer.PlaySoundNewSource(m_chainBGMSound, .6f);
        }
    }

    private void StartBuildupIfNotPlaying()
    {
        if(m_buildUpAudioSource == null && m_soundPlayer != null && m_chainBuildUpSound != null)
        {
            m_buildUpAudioSource = m_soundPlayer.PlaySoundNewSource(m_chainBuildUpSound, 1f);
        }
    }

    private void EndChainAudio()
    {
        if(m_buildUpAudioSource != null && m_buildUpAudioSource.isPlaying)
        {
            m_buildUpAudioSource.Stop();
        }
        // The reference is cleared even if the source had already stopped, so the next
        // StartBuildupIfNotPlaying creates a fresh source.
        m_buildUpAudioSource = null;

        if(m_bgmAudioSource != null && m_bgmAudioSource.isPlaying)
        {
            m_bgmAudioSource.Stop();
        }
        m_bgmAudioSource = null;
    }

    private void StopJumpTrickAudio()
    {
        if(m_jumpTrickSource != null)
        {
            if(m_jumpTrickSource.isPlaying)
            {
                m_jumpTrickSource.Stop();
            }
            m_jumpTrickSource = null;
        }
    }

    private void TrickStarted(object sender, Tricks.TrickEventArgs e)
    {
        // Any aerial sound still playing is cut before the new trick's sound.
        StopJumpTrickAudio();

        if(m_soundPlayer != null && m_newTrickSound != null && m_newTrickSound.Count > 0 && e.Trick.Type == Tricks.Trick.TrickType.Land)
        {
            // Unity's int Random.Range excludes its maximum, so the index runs from 0 to Count-1.
            // With Count 3 it picks 0, 1 or 2.
            m_soundPlayer.PlaySound(m_newTrickSound[Random.Range(0, m_newTrickSound.Count)]);
        }

        else if(m_soundPlayer != null && m_jumpTrickSound != null && m_jumpTrickSound.Count > 0 && e.Trick.Type == Tricks.Trick.TrickType.Aerial)
        {
            // The aerial clip gets its own tracked source so the next TrickStarted can stop it;
            // landing clips go through PlaySound and are not tracked.
            m_jumpTrickSource = m_soundPlayer.PlaySoundNewSource(m_jumpTrickSound[Random.Range(0, m_jumpTrickSound.Count)]);
        }

        // The build-up starts for any trick that begins, whatever its type.
        StartBuildupIfNotPlaying();
    }
    
    private void TrickEnded(object sender, Tricks.TrickEventArgs e)
    {
        // This runs on TrickOccured, and only aerial tricks get an end clip.
        if(m_soundPlayer != null && m_jumpEndSound != null && m_jumpEndSound.Count > 0 && e.Trick.Type == Tricks.Trick.TrickType.Aerial)
        {
            m_soundPlayer.PlaySound(m_jumpEndSound[Random.Range(0, m_jumpEndSound.Count)]);
        }
    }

    private void NewHighScore(object sender, Score.ScoreEventArgs e)
    {
        if(m_soundPlayer != null && m_newHighScoreSound != null && m_newHighScoreSound.Count > 0)
        {
            m_soundPlayer.PlaySound(m_newHighScoreSound[Random.Range(0, m_newHighScoreSound.Count)]);
        }
    }

    private void ScoreUpdated(object sender, Score.ScoreEventArgs e)
    {
        if(m_soundPlayer != null && m_scoreUpdatedSound != null && m_scoreUpdatedSound.Count > 0)
        {
            // Each score update plays on a new, untracked source, so rapid updates overlap.
            m_soundPlayer.PlaySoundNewSource(m_scoreUpdatedSound[Random.Range(0, m_scoreUpdatedSound.Count)]);
        }
    }

    private IEnumerator DelayedTrickEndSound()
    {
        // As an iterator this only runs when started with StartCoroutine; it waits one second,
        // then plays a random chain-end clip.
        yield return new WaitForSeconds(1f);
        m_soundPlayer.PlaySound(m_chainEndSound[Random.Range(0, m_chainEndSound.Count)]);
    }
    #endregion

}
