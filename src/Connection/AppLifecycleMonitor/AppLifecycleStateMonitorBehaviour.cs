/*
 * Bridges Unity's app pause and focus callbacks to a platform lifecycle monitor and re-exposes
 * that monitor's four lifecycle events. Awake chooses the monitor: on iOS one built over the
 * Sphero bridge singleton, elsewhere a plain AppLifecycleMonitor. Both callbacks end in SetPaused,
 * which forwards to the monitor only after Start has run. On an iOS device only focus changes
 * drive it, on Android only pause, and in the editor pause but not focus.
 */
using SpheroUnityPlugin.Internal;
using SpheroUnityPlugin.Utils;
using UnityEngine;

namespace Connection.AppLifecycleMonitor {
    public class AppLifecycleStateMonitorBehaviour : MonoBehaviour, IAppLifecycleMonitor, IBackgroundable {

    private IAppLifecycleMonitor _lifecycleMonitor;
    /// <summary>
    /// False until Start, so pause or focus callbacks that Unity delivers during startup are
    /// dropped rather than forwarded.
    /// </summary>
    private bool _started;

    public event System.EventHandler<System.EventArgs> Paused;

    public event System.EventHandler<System.EventArgs> Backgrounded;

    public event System.EventHandler<System.EventArgs> UnBackgrounded;

    public event System.EventHandler<System.EventArgs> ManuallyUnBackgrounded;

    private void Awake() {
        if (IsIos()) {
            _lifecycleMonitor = GetIosLifecycleMonitor();
        }
        else {
            _lifecycleMonitor = new AppLifecycleMonitor();
        }
        // Subscribed right after creation, so this wrapper's events are live before any SetPaused
        // can reach the monitor.
        _lifecycleMonitor.Paused += HandlePaused;
        _lifecycleMonitor.Backgrounded += HandleBackgrounded;
        _lifecycleMonitor.UnBackgrounded += HandleUnBackgrounded;
        _lifecycleMonitor.ManuallyUnBackgrounded += HandleManuallyUnBackgrounded;
    }

    private static bool IsIos() {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    private static IosAppLifecycleMonitor GetIosLifecycleMonitor() {
        var spheroBridge = SpheroUnityPlugin.Utils.LazySingletonBehaviour<SpheroBridgeBehaviour>.Instance;
        var backgroundable = new SpheroBridgeBackgroundable(spheroBridge);
        var lifecycleMonitor = new IosAppLifecycleMonitor(backgroundable);
        return lifecycleMonitor;
    }

    /// <summary>
    /// Each handler re-raises with this component as sender, so subscribers never see the inner
    /// monitor, and passes the original args through.
    /// </summary>
    private void HandlePaused(object sender, System.EventArgs e) {
        if (Paused != null) {
            Paused(this, e);
        }
    }

    private void HandleBackgrounded(object sender, System.EventArgs e) {
        if (Backgrounded != null) {
            Backgrounded(this, e);
        }
    }

    private void HandleUnBackgrounded(object sender, System.EventArgs e) {
        if (UnBackgrounded != null) {
            UnBackgrounded(this, e);
        }
    }

    private void HandleManuallyUnBackgrounded(object sender, System.EventArgs e) {
        if (ManuallyUnBackgrounded != null) {
            ManuallyUnBackgrounded(this, e);
        }
    }

    void OnApplicationPause(bool paused)
    {
        // iOS pause callbacks are skipped here; on an iOS device the focus callback below carries
        // the state.
        if (!IsIos()) {
            Debug.Log("AppLifecycleStateMonitorBehaviour+Application Paused");
            SetPaused(paused);
        }

        if (UnityEngine.Application.isEditor) {
            SetPaused(paused);
        }
    }

    void OnApplicationFocus(bool focused)
    {
        //ipads send both a pause and a focus so we need to filter those
        if (!Application.isEditor && Application.platform != RuntimePlatform.Android)
        {
            Debug.Log("AppLifecycleStateMonitorBehaviour+Application Focus: " + focused);
            // Losing focus maps to paused and gaining focus maps to unpaused.
            SetPaused(!focused);
        }
    }

    void Start() {
        _started = true;
    }

    public void SetPaused(bool paused) {
        if (_started) {
            _lifecycleMonitor.SetPaused(paused);
        }
    }

    private void OnDestroy() {
        if (_lifecycleMonitor != null) {
            _lifecycleMonitor.Paused -= HandlePaused;
            _lifecycleMonitor.Backgrounded -= HandleBackgrounded;
            _lifecycleMonitor.UnBackgrounded -= HandleUnBackgrounded;
            _lifecycleMonitor.ManuallyUnBackgrounded -= HandleManuallyUnBackgrounded;
        }
    }
}
}
