using UnityEngine;
using SpheroUnityPlugin;

/// <summary>
/// Plays an animation from a chosen frame when the Bluetooth monitor reports the adapter disabled.
/// Reports that the adapter is enabled are ignored. PlayAnimation is public, so other code can also
/// start it directly.
/// </summary>
public class PlayAnimationIfBluetoothIsDisabledBehaviour : MonoBehaviour
{
    [SerializeField]
    AfterEffectAnimation _animation;

    /// <summary>
    /// This animation monitor will trigger animations to play if bluetooth becomes disabled.
    /// </summary>
    [SerializeField]
    BluetoothStateMonitorBehaviour _bluetoothMonitor;

    /// <summary>
    /// The frame that GoToAndPlay jumps to before playback starts. It is zero unless set in the
    /// inspector.
    /// </summary>
    [SerializeField]
    int _startPlayingAtFrame;

    void Awake()
    {
        _bluetoothMonitor.BluetoothStateChanged += HandleBluetoothStateChanged;
    }

    void HandleBluetoothStateChanged(object sender, BluetoothStateEventArgs e)
    {
        if (!e.IsAdapterEnabled)
        {
            PlayAnimation();
        }
    }

    public void PlayAnimation()
    {
        _animation.GoToAndPlay(_startPlayingAtFrame);
    }
}
