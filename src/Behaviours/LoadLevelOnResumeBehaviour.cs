/*
 * Sends the app back to an entry scene when the lifecycle monitor reports a return from the
 * background. An automatic un-background always reloads, while a manual one reloads only if
 * _shouldLoadOnManualUnBackground is set. Which scene is loaded depends on platform, and only
 * iPhone honors _sceneToLoad.
 */
using UnityEngine;
using Connection.AppLifecycleMonitor;
using System;

namespace Behaviours
{
    public class LoadLevelOnResumeBehaviour : MonoBehaviour
    {
        [SerializeField]
        private AppLifecycleStateMonitorBehaviour _lifecycleMonitor = null;

        [SerializeField]
        private string _sceneToLoad = "MainMenuScene";

        [SerializeField]
        private bool _shouldLoadOnManualUnBackground;
        
        private void Awake()
        {
            // _lifecycleMonitor defaults to null and has to be assigned in the inspector, or
            // subscribing here throws.
            _lifecycleMonitor.UnBackgrounded += HandleUnBackgrounded;
            _lifecycleMonitor.ManuallyUnBackgrounded += HandleManuallyUnBackgrounded;
        }

        private void HandleManuallyUnBackgrounded(object sender, System.EventArgs e)
        {
            if (_shouldLoadOnManualUnBackground)
            {
                ReturnToEntryScene();
            }
        }

        private void OnDestroy()
        {
            // The null check lets destruction proceed when no monitor was assigned.
            if (_lifecycleMonitor != null)
            {
                _lifecycleMonitor.UnBackgrounded -= HandleUnBackgrounded;
                _lifecycleMonitor.ManuallyUnBackgrounded -= HandleManuallyUnBackgrounded;
            }
        }

        private void HandleUnBackgrounded(object sender, System.EventArgs e)
        {
            ReturnToEntryScene();
        }

        private void ReturnToEntryScene()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.LoadLevel(_sceneToLoad);
            }
            else
            {
                Application.LoadLevel("MainMenuScene");
            }
        }
    }
}
