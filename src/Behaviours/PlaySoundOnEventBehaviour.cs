/*
 * Plays the assigned clip through the SoundPlayer each time the assigned monitor reports, passing
 * 1 for both numeric arguments. The handler is attached in Awake and detached in OnDestroy while
 * the monitor still exists.
 */
using StagePresentation.Behaviours;
using System;
using UnityEngine;

namespace Behaviours
{
    public class PlaySoundOnEventBehaviour : MonoBehaviour
    {
        [SerializeField] private AbstractMonitorBehaviour _eventMonitor;
        [SerializeField] private AudioClip _audioClip;
        private SoundPlayer _soundPlayer;

        private void Awake()
        {
            _eventMonitor.Reported += HandleReported;
            _soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;
        }

        void HandleReported (object sender, EventArgs e)
        {
            _soundPlayer.PlaySound (_audioClip, 1f, 1f);
        }

        void OnDestroy()
        {
            if (_eventMonitor != null)
            {
                _eventMonitor.Reported -= HandleReported;
            }
        }
    }
}
