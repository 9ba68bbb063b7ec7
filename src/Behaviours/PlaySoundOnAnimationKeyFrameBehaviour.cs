/*
 * Plays a clip once, the first time an AfterEffectAnimation reports a frame at or past a
 * configured key frame. Start subscribes to FrameReached. The handler asks SoundPlayer for a new
 * AudioSource, sets its volume to the default, optionally starts a fade toward the target volume,
 * and then sets a flag so later frames do nothing. OnDestroy unsubscribes and cleans up the source
 * only when no fade was requested.
 */
namespace Behaviours
{
    using UnityEngine;

    public class PlaySoundOnAnimationKeyFrameBehaviour : MonoBehaviour
    {
        #region Private Properies

        [SerializeField]
        private AudioClip m_clip;

        [SerializeField]
        private AfterEffectAnimation m_animation;

        [SerializeField]
        private int m_keyFrame;

        [SerializeField]
        private float m_fadeTime;

        [SerializeField]
        private float m_targetVolume = 1f;

        [SerializeField]
        private float m_defaultVolume = 1f;

        [SerializeField]
        private bool m_fadeOut;
        
        private bool m_hasPlayedAudio;

        private AudioSource m_source;
        #endregion

        #region Private Methods

        private void Start()
        {
            if(m_animation != null)
            {
                m_animation.FrameReached += HandleFrameReached;
            }
        }

        private void HandleFrameReached (object sender, FrameEventArgs e)
        {
            if(ShouldPlaySound(e.FrameIndex))
            {
                m_source = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_clip, m_defaultVolume);

                // reset the volume to the default
                m_source.volume = m_defaultVolume;

                if (m_fadeOut)
                {
                    LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, m_targetVolume, true);
                }
                m_hasPlayedAudio = true;
            }
        }

        private bool ShouldPlaySound(int index)
        {
            // The check uses >= rather than ==, so a skipped key frame still triggers the sound.
            // For example, with key frame 10 and a first reported frame of 12, the sound plays at
            // 12. The flag keeps it to one play.
            return !m_hasPlayedAudio && index >= m_keyFrame && m_clip != null;
        }

        private void OnDestroy()
        {
            // A source that was handed to Fade is left alone here; only a non-fading source is
            // stopped and has its component destroyed.
            if (!m_fadeOut && m_source != null)
            {
                m_source.Stop();
                Destroy(m_source);
            }

            if (m_animation != null)
            {
                m_animation.FrameReached -= HandleFrameReached;
            }
        }
        #endregion
    }
}
