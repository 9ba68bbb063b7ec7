/*
 * Plays a clip while a firmware update runs. Awake takes the update monitor from
 * ConnectionControlSingleton and subscribes to its started and firmware-good events. When an
 * update starts, the clip plays either through SoundPlayer's PlaySound or on a new AudioSource,
 * and only that new source is faded toward the target volume. When firmware is reported good,
 * StopSound either fades the source to zero or stops it at once. OnDestroy unsubscribes but does
 * not touch the sound.
 */
namespace Behaviours
{
    using UnityEngine;
    using FirmwareUpdating;
    
    public class PlaySoundWhileFirmwareUpdatingBehaviour : MonoBehaviour
    {
        #region Private Fields
        IFirmwareUpdateMonitor _firmwareUpdater;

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

        #region Initializer Methods

        private void Awake()
        {
            _firmwareUpdater = SingletonBehaviour<ConnectionControlSingleton>.Instance.FirmwareUpdateMonitor;

            _firmwareUpdater.FirmwareUpdateStarted += HandleFirmwareUpdateStarted;
            _firmwareUpdater.FirmwareIsGood += HandleFirmwareIsGood;
        }
        #endregion

        #region Private Methods

        private void HandleFirmwareUpdateStarted (object sender, System.EventArgs e)
        {
            if(!m_newAudioSource)
            {
                LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(m_clip, m_defaultVolume);
            }

            else
            {
                m_source = LazySingletonBehaviour<SoundPlayer>.Instance.PlaySoundNewSource(m_clip, m_defaultVolume, 1f, m_loop);
            }

            // m_source is assigned only in the new-source branch, so a sound played through
            // PlaySound gets no fade.
            if(m_source != null)
            {
                LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, m_targetVolume);
            }
        }

        private void HandleFirmwareIsGood (object sender, FirmwareIsGoodEventArgs e)
        {
            StopSound();
        }
        
        private void StopSound()
        {
            if(m_source != null)
            {
                // In the fade branch m_source keeps its reference; only the immediate-stop branch
                // clears it.
                if(m_fadeOut)
                {
                    LazySingletonBehaviour<SoundPlayer>.Instance.Fade(m_source, m_fadeTime, 0f, true);
                }

                else
                {
                    m_source.Stop();

                    // The component is destroyed only when this behaviour created it through
                    // PlaySoundNewSource.
                    if (m_newAudioSource)
                    {
                        Destroy(m_source);
                    }

                    m_source = null;
                }
            }
        }

        private void OnDestroy()
        {
            if(_firmwareUpdater != null)
            {
                _firmwareUpdater.FirmwareIsGood -= HandleFirmwareIsGood;
                _firmwareUpdater.FirmwareUpdateStarted -= HandleFirmwareUpdateStarted;
            }
        }
        #endregion
    }
}
