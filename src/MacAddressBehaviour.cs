/*
 * Shows the Bluetooth address of the first connected robot, read once at Start. It shows "Editor"
 * when running in the editor and "Not connected" when no robot is connected.
 */
using UnityEngine;
using SpheroUnityPlugin;

public class MacAddressBehaviour : MonoBehaviour {

    [SerializeField]
    private UILabel _label;

    private void Start()
    {
        if (Application.isEditor)
            _label.text = "Editor";
        else
        {
            var provider = RobotProvider.Instance;
            if (provider.ConnectedRobots.Count > 0)
            {
                _label.text = provider.ConnectedRobots[0].BluetoothAddress;
            }
            else
            {
                _label.text = "Not connected";
            }
        }
    }
}
