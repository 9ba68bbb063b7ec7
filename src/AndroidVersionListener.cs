/*
 * Shows a native update alert when the linked version checker reports a newer build, and opens the
 * update address if the OK button is pressed. Start subscribes to the checker and OnDestroy
 * unsubscribes. The alert-click handler is attached only while an alert is open, and it detaches
 * itself on the first click. Two static flags, shared by every instance, keep a second alert from
 * appearing while one is open or on the first report after the app resumes from a pause taken with
 * an alert open.
 */
using UnityEngine;

public class AndroidVersionListener : MonoBehaviour
{
    [SerializeField] VersionChecker m_versionChecker;
    string m_cachedURL;
    string m_okButtonText = "OK";

    static bool s_showingAlert = false;
    static bool s_showingAlertDuringLastPause = false;

    public static string BundleId
    {
        get
        {
            // The editor has no Android activity, so a fixed enterprise identifier is returned
            // there, which makes the version checker pick its enterprise file.
            if (Application.isEditor) return "com.ixdeno.enterprise.ollie";

            using (var clazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var activity = clazz.GetStatic<AndroidJavaObject>("currentActivity"))
                return activity.Call<string>("getPackageName");
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause && s_showingAlert)
        {
            s_showingAlertDuringLastPause = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (m_versionChecker != null)
            m_versionChecker.NewVersionAvailable += HandleNewVersionAvailable;
    }

    void HandleNewVersionAvailable (object sender, NewAppVersionAvailableEventArgs e)
    {
        // A report that arrives while an alert is open, or just after such a pause, is dropped and
        // clears the pause flag, so only that one report is skipped.
        if (s_showingAlert || s_showingAlertDuringLastPause)
        {
            s_showingAlertDuringLastPause = false;
            return;
        }

        m_cachedURL = e.UpdateURL;

        Prime31.EtceteraAndroidManager.alertButtonClickedEvent += HandleAlertButtonClickedEvent;
        s_showingAlert = true;

        if (e.Required)
            Prime31.EtceteraAndroid.showAlert("Update Available", "A new version of the Ollie App is available, please update to the latest version.", m_okButtonText);
        else
            Prime31.EtceteraAndroid.showAlert("Update Available", "A new version of the Ollie App is available, please update to the latest version.", m_okButtonText, "Ignore");
    }

    void HandleAlertButtonClickedEvent (string obj)
    {
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= HandleAlertButtonClickedEvent;
        s_showingAlert = false;

        // Only the OK label opens the cached URL; pressing Ignore just closes the alert.
        if (string.CompareOrdinal(obj, m_okButtonText) == 0)
        {
            Application.OpenURL(m_cachedURL);
        }
    }

    void OnDestroy()
    {
        if (m_versionChecker != null)
            m_versionChecker.NewVersionAvailable -= HandleNewVersionAvailable;
    }
}
