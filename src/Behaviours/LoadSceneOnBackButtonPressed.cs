/*
 * On a back-button press it disconnects connected robots when _shouldDisconnectRobot is set, then
 * loads _levelToLoad. The listener is fetched from the back-button singleton in Awake, added in
 * Start and removed in OnDestroy.
 */
using UnityEngine;

namespace Behaviours
{
    public class LoadSceneOnBackButtonPressed : MonoBehaviour
    {
        private BackButtonPressedBehaviour _backButton;
        [SerializeField]
        private string _levelToLoad;
        [SerializeField]
        private bool _shouldDisconnectRobot = true;

        private void Awake()
        {
            _backButton = LazySingletonBehaviour<BackButtonPressedBehaviour>.Instance;
        }

        private void Start()
        {
            _backButton.AddActionListener(HandleBackButtonPressed);
        }

        private void HandleBackButtonPressed()
        {
            // Disconnection is skipped when no robots are connected or the flag is off, but the
            // level still loads.
            if(_shouldDisconnectRobot && SpheroUnityPlugin.RobotProvider.Instance.ConnectedRobots.Count > 0)
                SpheroUnityPlugin.RobotProvider.Instance.DisconnectRobots();
            Application.LoadLevel(_levelToLoad);
        }

        private void OnDestroy()
        {
            if (_backButton != null)
            {
                _backButton.RemoveActionListener(HandleBackButtonPressed);
            }
        }
    }
}
