/*
 * Downloads a version JSON file when the component starts and whenever the app resumes. It raises
 * NewVersionAvailable when the version listed for this platform is above the current build. A flag
 * stops overlapping checks, and each return path clears it. The production file is used unless the
 * bundle identifier is the enterprise one, which also suppresses the event.
 */
using UnityEngine;
using System.Collections;
using System;

public class VersionChecker : MonoBehaviour
{
    [SerializeField] string m_enterpriseBaseURL = "https://update.example/appVersioning/ollieEnterprise.json";
    [SerializeField] string m_productionBaseURL = "https://update.example/appVersioning/ollieProduction.json";
    /// <summary>
    /// Outside the editor, this value is overwritten with the build number from AndroidVersioning.
    /// </summary>
    [SerializeField] int m_currentVersion = 1;

    bool m_loadingVersion;

    public event EventHandler<NewAppVersionAvailableEventArgs> NewVersionAvailable;

    private void Start()
    {
        StartCoroutine(CheckVersion());   
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            StartCoroutine(CheckVersion());   
        }
    }

	private IEnumerator CheckVersion()
    {
        if (m_loadingVersion)
        {
            yield break;
        }

        m_loadingVersion = true;

        string url = m_productionBaseURL;
        bool enterpriseLocal = false;

        if (!Application.isEditor)
            m_currentVersion = AndroidVersioning.GetBuildNumber();

        string bundleId = AndroidVersionListener.BundleId;
        // The enterprise identifier switches to the enterprise file and, just below, sets
        // enterpriseLocal, which blocks the event.
        if (!string.IsNullOrEmpty(bundleId) && string.CompareOrdinal(bundleId, "com.ixdeno.enterprise.ollie") == 0)
            url = m_enterpriseBaseURL;

        if (bundleId != null && string.CompareOrdinal(bundleId, "com.ixdeno.enterprise.ollie") == 0)
            enterpriseLocal = true;

        url = WithHttpsScheme(url);
        // A random query value from 0 to 9,999,999 makes each request URL differ, so a cached
        // reply is not reused.
        url += "?t=" + UnityEngine.Random.Range(0, 10000000);
        WWW www = new WWW(url);
        // The coroutine resumes once the download ends. On failure, error is non-null.
        yield return www;

        if (www.error != null)
        {
            Debug.Log("VersionChecker: Error loading version json - " + www.error);
            m_loadingVersion = false;
            yield break;
        }

        // Other platforms, the editor included, use the prefix unknown, so the key lookup fails
        // unless the file has an unknownVersion entry.
        string platformPrefix = "unknown";

        if (Application.platform == RuntimePlatform.IPhonePlayer)
            platformPrefix = "iOS";
        else if (Application.platform == RuntimePlatform.Android)
            platformPrefix = "android";
        else if (Application.platform == RuntimePlatform.WSAPlayerARM ||
                 Application.platform == RuntimePlatform.WSAPlayerX64 ||
                 Application.platform == RuntimePlatform.WSAPlayerX86 ||
                 Application.platform == RuntimePlatform.WP8Player ||
                 Application.platform == RuntimePlatform.WindowsPlayer)
            platformPrefix = "win";

        // Example: on Android the keys read are androidVersion, androidurl and androidrequired,
        // each taken as a string.
        Hashtable parsed = (Hashtable)JSON.ParseJSON(www.text);
        var versionString = parsed[platformPrefix + "Version"] as string;

        if (versionString == null)
        {
            Debug.Log("VersionChecker: Error parsing current version key ");
            m_loadingVersion = false;
            yield break;
        }

        // Versions are whole numbers. For example, androidVersion "46" against build 45 takes the
        // update path.
        var requiredVersion = int.Parse(versionString);

        //to avoid false positives during first load on device
        if (requiredVersion > m_currentVersion && !enterpriseLocal)
        {
            var updateUrl = parsed[platformPrefix + "url"] as string;
            if (updateUrl == null)
            {
                Debug.Log("VersionChecker: Error parsing update URL key");
                m_loadingVersion = false;
                yield break;
            }

            var reqString = parsed[platformPrefix + "required"] as string;
            if (reqString == null)
            {
                Debug.Log("VersionChecker: Error parsing required key");
                m_loadingVersion = false;
                yield break;
            }

            // Any value other than 0 marks the update as required, which shows the alert without
            // the Ignore button.
            var req = int.Parse(reqString);
            bool isReq = true;

            if (req == 0)
                isReq = false;

            if (NewVersionAvailable != null)
                NewVersionAvailable(this, new NewAppVersionAvailableEventArgs() {
                    CurrentVersion = m_currentVersion,
                    NewVersion = requiredVersion,
                    UpdateURL = updateUrl,
                    Required = isReq
                });
        }

        m_loadingVersion = false;
    }

    private static string WithHttpsScheme(string url)
    {
        const string httpPrefix = "http://";
        if (url != null && url.StartsWith(httpPrefix, StringComparison.OrdinalIgnoreCase))
            return "https://" + url.Substring(httpPrefix.Length);
        return url;
    }
}

/// <summary>
/// Data sent with NewVersionAvailable. The integer versions are stored here as floats.
/// </summary>
public class NewAppVersionAvailableEventArgs : EventArgs
{
    public float CurrentVersion { get; set; }
    public float NewVersion { get; set; }
    public string UpdateURL { get; set; }
    public bool Required { get; set; }
}
