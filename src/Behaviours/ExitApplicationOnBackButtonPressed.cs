/*
 * Handles the back button by exiting the Android app, but first disconnects any connected robots
 * and defers the exit until the state monitor reports that a robot went to sleep. Awake fetches
 * the shared back-button singleton and subscribes to RobotDidSleep. Start registers the back
 * handler, and OnDestroy removes both subscriptions. The _shouldExitOnSleep flag connects the back
 * press to the later sleep event, and it is cleared once the exit runs. The exit finishes the
 * current Unity activity and then calls System.exit(0) through JNI.
 */
using UnityEngine;

namespace Behaviours
{
    public class ExitApplicationOnBackButtonPressed : MonoBehaviour
    {
        [SerializeField]
        private ConnectionStateMonitorBehaviour _stateMonitor;
        private BackButtonPressedBehaviour _backButton;

        bool backKeyPressed;
        /// <summary>
        /// Set only when a back press had to disconnect robots, so a sleep event with no back press
        /// before it does not close the app.
        /// </summary>
        private bool _shouldExitOnSleep;

        private void Awake()
        {
            _backButton = LazySingletonBehaviour<BackButtonPressedBehaviour>.Instance;

            if (_stateMonitor != null)
            {
                _stateMonitor.RobotDidSleep += HandleRobotDidSleep;
            }
        }

        private void Start()
        {
            _backButton.AddActionListener(HandleBackPressed);
        }

        private void HandleBackPressed()
        {
            // With robots connected, the exit is deferred to HandleRobotDidSleep; with none, the
            // app closes at once.
            if (SpheroUnityPlugin.RobotProvider.Instance.ConnectedRobots.Count > 0)
            {
                _shouldExitOnSleep = true;
                SpheroUnityPlugin.RobotProvider.Instance.DisconnectRobots();
            }
            else
            {
                FinishAndroidActivity();
                ExitAndroidApplication();
            }
        }

        private void HandleRobotDidSleep(object sender, RobotConnectionEventArgs e)
        {
            // Checking the flag and then clearing it means only the first sleep event after the
            // back press closes the app.
            if (_shouldExitOnSleep)
            {
                _shouldExitOnSleep = false;
                FinishAndroidActivity();
                ExitAndroidApplication();
            }
        }

        private void OnDestroy()
        {
            if (_stateMonitor != null)
            {
                _stateMonitor.RobotDidSleep -= HandleRobotDidSleep;
            }

            if (_backButton != null)
            {
                _backButton.RemoveActionListener(HandleBackPressed);
            }
        }

        private static void FinishAndroidActivity()
        {
            // Gets the running Unity activity from UnityPlayer.currentActivity and calls finish on
            // it; the using blocks release the Java references.
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    currentActivity.Call("finish");
                }
            }
        }

        private static void ExitAndroidApplication()
        {
            using (AndroidJavaClass system = new AndroidJavaClass("java.lang.System"))
            {
                // System.exit with status 0 ends the process after the activity has been asked to
                // finish.
                system.CallStatic("exit", 0);
            }
        }
    }
}
