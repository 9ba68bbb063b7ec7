/*
 * Attaches UI sounds to lists of forward buttons, back buttons and sliders set in the inspector.
 * Awake caches SoundPlayer. Start subscribes to each non-null forward button and to every back
 * button and slider. OnDestroy unsubscribes with null checks and destroys the slider source.
 * Button clicks play through SoundPlayer's PlaySound, while slider changes share one dedicated
 * source that is replayed only when idle, so dragging does not stack copies of the sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiscSounds : MonoBehaviour
{
    #region Private Properties

    [SerializeField]
    private List<SendEventOnClickBehaviour> m_forwardButtons;

    [SerializeField]
    private List<SendEventOnClickBehaviour> m_backButtons;

    [SerializeField]
    private List<UISlider> m_sliders;

    [SerializeField]
    private AudioClip m_forwardSound;

    [SerializeField]
    private AudioClip m_backSound;

    [SerializeField]
    private AudioClip m_sliderSound;

    private SoundPlayer m_soundPlayer;

    /// <summary>
    /// This source is created on the first slider change and then reused; all sliders share it.
    /// </summary>
    private AudioSource m_sliderSource;
    #endregion

    #region Private Methods

    private void Awake()
    {
        m_soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;
    }

    private void Start()
    {
        if(m_forwardButtons != null)
        {
            foreach(SendEventOnClickBehaviour button in m_forwardButtons)
            {
                if(button != null)
                {
                    button.Clicked += HandleForwardClicked;
                }
            }
        }

        if(m_backButtons != null)
        {
            foreach(SendEventOnClickBehaviour button in m_backButtons)
            {
                button.Clicked += HandleBackClicked;
            }
        }

        if(m_sliders != null)
        {
            foreach(UISlider slider in m_sliders)
            {
                slider.ValueChanged += HandleValueChanged;
            }
        }
    }

    private void HandleValueChanged (object sender, SliderValueChangedEventArgs e)
    {
        // The first change creates the source. Later changes restart it only after it has
        // finished, so at most one copy of the slider sound plays at a time.
        if(m_sliderSource == null)
        {
            m_sliderSource = m_soundPlayer.PlaySoundNewSource(m_sliderSound);
        }

        else if(!m_sliderSource.isPlaying)
        {
            m_sliderSource.Play();
        }
    }

    private void HandleBackClicked (object sender, System.EventArgs e)
    {
        if(m_backSound != null && m_soundPlayer != null)
        {
            m_soundPlayer.PlaySound(m_backSound);
        }
    }

    private void HandleForwardClicked (object sender, System.EventArgs e)
    {
        if(m_forwardSound != null && m_soundPlayer != null)
        {
            m_soundPlayer.PlaySound(m_forwardSound);
        }
    }

    private void OnDestroy()
    {
        if(m_forwardButtons != null)
        {
            foreach (SendEventOnClickBehaviour button in m_forwardButtons)
            {
                if (button != null)
                {
                    button.Clicked -= HandleForwardClicked;
                }
            }
        }

        if(m_backButtons != null)
        {
            foreach (SendEventOnClickBehaviour button in m_backButtons)
            {
                if (button != null)
                {
                    button.Clicked -= HandleBackClicked;
                }
            }
        }

        if(m_sliders != null)
        {
            foreach(UISlider slider in m_sliders)
            {
                if(slider != null)
                {
                    slider.ValueChanged -= HandleValueChanged;
                }
            }
        }

        // Stop is called before the AudioSource component is removed from the object.
        if(m_sliderSource != null)
        {
            m_sliderSource.Stop();
            Destroy(m_sliderSource);
        }
    }
    #endregion
}
