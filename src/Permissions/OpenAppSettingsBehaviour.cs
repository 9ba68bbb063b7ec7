using UnityEngine;

namespace Permissions
{
    public class OpenAppSettingsBehaviour : MonoBehaviour
    {
		#region Permissions.OpenAppSettingsBehaviour APIs

        public void OpenAppSettings()
        {
            Debug.Log("[OpenSettingsBehaviour] OpenAppSettings 1");

#if UNITY_ANDROID
            using(AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using(AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Debug.Log("[OpenSettingsBehaviour] OpenAppSettings 2");

                    string packageName = currentActivity.Call<string>("getPackageName");

                    using(AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
                    {
                        using(AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
                        {
                            using(AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
                            {
                                // this is for back button:
                                intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");

                                intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000); // flag: Intent.FLAG_ACTIVITY_NEW_TASK (must be included when calling startActivity from outside an activity
                                currentActivity.Call("startActivity", intentObject);
                            }
                        }
                    }
                }
            }
#endif // UNITY_ANDROID
        }

        #endregion // Permissions.OpenAppSettingsBehaviour APIs
    }
}
