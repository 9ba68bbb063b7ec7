/*
 * Plays a clip on a new AudioSource each time the linked monitor raises Reported, and stops the
 * most recent source on destroy. Awake subscribes and caches the SoundPlayer instance.
 */
namespace Behaviours
{
    using UnityEngine;

    public class PlaySoundOnMonitorReportedBehaviour : MonoBehaviour
    {
        #region Private Fields
        [SerializeField]
        private AudioClip _clip;

        [SerializeField]
        private StagePresentation.Behaviours.AbstractMonitorBehaviour _monitorReporter;

        private SoundPlayer _soundPlayer;

        private AudioSource _source;
        #endregion

        #region Private Methods

        private void Awake()
        {
            _monitorReporter.Reported += HandleReported;
            _soundPlayer = LazySingletonBehaviour<SoundPlayer>.Instance;
        }

        private void HandleReported (object sender, System.EventArgs e)
        {
            if(_clip != null)
            {
                // Each report overwrites _source, so OnDestroy can stop only the latest source.
                _source = _soundPlayer.PlaySoundNewSource(_clip);
            }
        }

        private void OnDestroy()
        {
            if(_source != null)
            {
                _source.Stop();
            }

            if(_monitorReporter != null)
            {
                _monitorReporter.Reported -= HandleReported;
            }
        }
        #endregion
    }
}
