/*
 * Sends the robot's name to a remote web API whenever the shared settings raise OllieNamed. The
 * robot reference comes from the connection component's Initialized event, so names set before
 * that event are not sent. Each send runs as a coroutine that posts JSON and logs the outcome, and
 * both handlers are detached in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Connection;
using UnityEngine;

namespace Settings
{
    public class OllieNameInSpheroVerseBehaviour : MonoBehaviour
    {
        [SerializeField] private ConnectionControlBehaviour _connectionControl;
        private SettingsController _settingsControl;

        private SpheroUnityPlugin.Ollie _ollie;

        private void Awake()
        {
            _connectionControl.Initialized += ConnectionControl_Initialized;
            _settingsControl = LazySingletonBehaviour<SettingsController>.Instance;
            _settingsControl.OllieNamed += SettingsControl_OllieNamed;
        }

        private void ConnectionControl_Initialized(object sender, ConnectionInitializedEventArgs e)
        {
            _ollie = e.Ollie;
        }

        private void SettingsControl_OllieNamed(object sender, OllieNameEventArgs e)
        {
            //Send Name to SpheroVerse
            StartCoroutine (PushOllieName (e.Name));
        }

        private IEnumerator PushOllieName(string ollieName)
        {
            if (_ollie != null)
            {
                // Colons are stripped, so a serial such as AA:BB:CC becomes AABBCC, which is used
                // in both the JSON and the URL path.
                string UUID = _ollie.SerialNumber.Replace(":", string.Empty);
                // Backslashes are doubled before quotes are escaped, so the backslashes added for
                // escaping are not doubled again: input a"b becomes a\"b. A null name is
                // concatenated as an empty string value.
                string escapedName = ollieName == null ? null : ollieName.Replace("\\", "\\\\").Replace("\"", "\\\"");
                string json = "{\"sphero\":{\"macAddress\":\"" + UUID + "\",\"name\":\"" + escapedName + "\"}}";
                string url = "https://api.example/api/v1/robots/" + UUID + "/name";
                // The token header pairs the device identifier with an MD5 digest of that
                // identifier plus a fixed suffix.
                string secret = MD5Helper.Md5Sum(SystemInfo.deviceUniqueIdentifier + "YOUR_SDK_SECRET");
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add ("X-GO-SPHERO-SDK-TOKEN", SystemInfo.deviceUniqueIdentifier + ":" + secret);
                WWW www = new WWW(url, Encoding.UTF8.GetBytes(json), headers);
                // Passing body bytes makes WWW send a POST, and yielding it suspends the coroutine
                // until the request finishes.
                yield return www;
                if (www.error != null)
                {
                    DebugLogManager.LogWarning ("Error sending name to SpheroVerse: " + www.error, DebugLogManager.Category.None);
                }
                else
                {
                    DebugLogManager.Log ("Sent name To SpheroVerse Success: " + www.text, DebugLogManager.LogLevel.Info, 1);
                }
            }
        }

        private void OnDestroy()
        {
            if (_connectionControl != null)
            {
                _connectionControl.Initialized -= ConnectionControl_Initialized;
            }
            
            if (_settingsControl != null)
            {
                _settingsControl.OllieNamed -= SettingsControl_OllieNamed;
            }
        }
    }
}
