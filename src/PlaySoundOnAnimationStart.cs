/*
 * Plays a clip on a new AudioSource when an AfterEffectAnimation starts, with a fallback in
 * FrameReached that starts it if no source exists yet. Both paths can fade the source toward the
 * target volume. Start subscribes to both events, and OnDestroy unsubscribes and stops and
 * destroys the source unless fading was requested.
 */
using UnityEngine;

public class PlaySoundOnAnimationStart : MonoBehaviour
{
    #region Private Properies

    [SerializeField]
    private AudioClip m_clip;

    [SerializeField]
    private AfterEffectAnimation m_animation;

    [SerializeField]
    private float m_fadeTime;

    [SerializeField]
    private float m_targetVolume = 1f;

    [SerializeField]
    private float m_defaultVolume = 1f;

    [SerializeField]
    private bool m_fadeOut;

    private AudioSource m_source;
    #endregion

    #region Private Methods

    private void Start()
    {
        if(m_animation != null)
        {
            m_animation.FrameReached += HandleFrameReached;
            m_animation.AnimationStarted += HandleAnimationStarted;
        }
    }

    private void HandleAnimationStarted (object sender, AnimationEventArgs e)
    {
        // The previous source has its volume reset, then the reference is replaced with a new
        // source; the previous one is not stopped here.
        if(m_source != null)
        {
            m_source.volume = m_defaultVolume;
        }
        m_source = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_clip, m_defaultVolume);

        // A null source is only logged, and the method carries on.
        if(m_source == null)
        {
            Debug.Log("PlaySoundOnAnimationStart - Error No Source Generated");
        }

        if(m_fadeOut)
        {
            LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, m_targetVolume, true);
        }
    }

    private void HandleFrameReached (object sender, FrameEventArgs e)
    {
        // if the animation started somehow wasn't caught by 
        // handle animation started, start the sound when a frame
        // is reached, if the source isn't null, then the
        // sound has already started and we're good.

        if(m_source == null)
        {
            m_source = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_clip, m_defaultVolume);

            if(m_fadeOut)
            {
                LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, m_targetVolume, true);
            }
        }
    }

    private void OnDestroy()
    {
        // A source handed to Fade is left alone; only a non-fading source is stopped and has its
        // component destroyed.
        if (!m_fadeOut && m_source != null)
        {
            m_source.Stop();
            Destroy(m_source);
        }

        if(m_animation != null)
        {
            m_animation.FrameReached -= HandleFrameReached;
            m_animation.AnimationStarted -= HandleAnimationStarted;
        }
    }
    #endregion
}
