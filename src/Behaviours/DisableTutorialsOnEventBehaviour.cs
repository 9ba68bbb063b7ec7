/*
 * Turns tutorials off in the settings controller as soon as the assigned monitor reports. It
 * detaches from that monitor on destroy, checking the reference first because the monitor may
 * already be gone.
 */
using StagePresentation.Behaviours;
using System;
using UnityEngine;

namespace Behaviours
{
    public class DisableTutorialsOnEventBehaviour : MonoBehaviour
    {
        [SerializeField] private AbstractMonitorBehaviour _eventMonitor;
        private SettingsController _settings;

        private void Awake()
        {
            _eventMonitor.Reported += HandleReported;
            _settings = LazySingletonBehaviour<SettingsController>.Instance;
        }

        void HandleReported (object sender, EventArgs e)
        {
            _settings.ShouldPlayTutorials = false;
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
