using UnityEngine;

/// <summary>
/// Keeps Android immersive mode on at start, when resuming, and after the on-screen keyboard
/// closes.
/// </summary>
public class EnterImmersiveModeAndroid : MonoBehaviour
{
    /// <summary>
    /// when the app starts enable immersive mode
    /// </summary>
    private void Start()
    {
        Prime31.EtceteraAndroid.enableImmersiveMode(true);
    }


    /// <summary>
    /// when unpausing, enableImmersiveMode again
    /// </summary>
    /// <param name="paused">If set to <c>true</c> paused.</param>
    private void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
			Prime31.EtceteraAndroid.enableImmersiveMode (true);
        }
    }
    
	private bool m_wasVisible;
    /// <summary>
    /// Some events may force the UI to appear so let's check for it. Once TouchScreenKeyboard.visible
    /// has gone to true (visible) and back to false, immersive mode is enabled again. The 
    /// wasVisible state is cached so we only update once each time the keyboard pops up.
    /// </summary>
    private void Update()
    {
        // Two-state latch: remembers that the keyboard appeared, then restores immersive mode once
        // when it hides again.
        if (!m_wasVisible)
            m_wasVisible = TouchScreenKeyboard.visible;
        else
        {
            if (!TouchScreenKeyboard.visible)
            {
                m_wasVisible = false;
                Prime31.EtceteraAndroid.enableImmersiveMode(true);
            }
        }
    }
}
