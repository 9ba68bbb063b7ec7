/*
 * Plays a clip once when the object starts, either through SoundPlayer's PlaySound or on its own
 * new AudioSource that can loop. Only the new source is faded toward the target volume. In
 * OnDestroy only that source is faded to zero or stopped, and its component is destroyed when
 * stopped.
 */
using UnityEngine;

    public class PlaySoundOnStart : MonoBehaviour
    {
        #region Private Fields
        [SerializeField]
        private float m_fadeTime;

        [SerializeField]
        private AudioClip m_clip;

        [SerializeField]
        private bool m_loop;

        [SerializeField]
        private bool m_newAudioSource;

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
            if (!m_newAudioSource)
            {
                LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(m_clip, m_defaultVolume);
            }

            else
            {
                m_source = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_clip, m_defaultVolume, 1f, m_loop);
            }

            // m_source is assigned only in the new-source branch, so the PlaySound path skips the
            // fade.
            if (m_source != null)
            {
                LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, m_targetVolume);
            }
        }
        
        private void OnDestroy()
        {
            if(m_source != null)
            {
                // A fade to zero is handed the source instead of stopping it; only the
                // immediate-stop branch clears m_source.
                if(m_fadeOut)
                {
                    LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, 0f, true);
                }

                else
                {
                    m_source.Stop();

                    if (m_newAudioSource)
                    {
                        Destroy(m_source);
                    }

                    m_source = null;
                }
            }
        }
        #endregion
    }
