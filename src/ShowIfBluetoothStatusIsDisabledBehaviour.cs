using UnityEngine;
using SpheroUnityPlugin;

/// <summary>
/// Shows its game object while the Bluetooth monitor reports the adapter disabled, and hides it
/// when the adapter is enabled. With no monitor assigned, nothing subscribes, so visibility is
/// never changed here.
/// </summary>
public class ShowIfBluetoothStatusIsDisabledBehaviour : MonoBehaviour
{
    [SerializeField]
    BluetoothStateMonitorBehaviour _stateMonitor;

    void Awake()
    {
        if (_stateMonitor != null)
        {
            _stateMonitor.BluetoothStateChanged += HandleBluetoothStateChanged;
        }
    }

    void HandleBluetoothStateChanged(object sender, BluetoothStateEventArgs e)
    {
        this.gameObject.SetActive(!e.IsAdapterEnabled);
    }

    void EvaluateState(BluetoothState state)
    {
    }

    void Start()
    {
    }
}
