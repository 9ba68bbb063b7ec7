/*
 * Plays the flag sound each time the Collector reports a score change, whatever the new score is.
 * Start subscribes and OnDestroy unsubscribes.
 */
using UnityEngine;

public class PlaySoundOnFlagGrab : MonoBehaviour 
{
    #region Private Properties

    [SerializeField]
    private Collector m_collector;

    [SerializeField]
    private AudioClip m_flagSound;
    #endregion

    #region Private Methods
    
    private void Start()
    {
        m_collector.OnScoreChanged += HandleScoreChanged;
    }

    private void OnDestroy()
    {
        if(m_collector != null)
        {
            m_collector.OnScoreChanged -= HandleScoreChanged;
        }
    }

    private void HandleScoreChanged (int newScore)
    {
        // With no clip assigned, score changes are ignored.
        if(m_flagSound == null)
        {
            return;
        }

        LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(m_flagSound);
    }
    #endregion
}
