/*
 * Disconnects robots through the shared RobotProvider when the app pauses on Android. Pause
 * callbacks that arrive before Start has cached the provider are ignored through _starting.
 */
using SpheroUnityPlugin;
using UnityEngine;

namespace Behaviours
{
    public class AndroidConnectionLifecycleBehaviour : MonoBehaviour {
    private RobotProvider _provider;
    private bool _starting = true;

    void Start() {
        _provider = RobotProvider.Instance;
        _starting = false;
    }

    void OnApplicationPause(bool paused) {
        if (_starting) {
            return;
        }
        if (paused) {
            DisconnectAndroid();
        }
    }

    private void DisconnectAndroid() {
        if (Application.platform == RuntimePlatform.Android) {
            _provider.DisconnectRobots();
        }

    }


    }
}
