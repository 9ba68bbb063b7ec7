/*
 * Reads the app's version name and version code from the Android package manager through Unity's
 * Java bridge. Both methods walk the same chain: the Unity player class, its current activity, the
 * package name, the package manager, and the package info for that name. Each Java handle is
 * released by its using block. GetVersionString joins name and code, for example name 2.1 and code
 * 45 give "2.1 (45)", while GetBuildNumber returns only the code.
 */
using UnityEngine;
using System.Text;

public static class AndroidVersioning
{
    public static string GetVersionString ()
    {
        using(var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using(var package = activity.Call<AndroidJavaObject>("getPackageName"))
        using(var packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
        using(var packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", package, 0))
        {
            var appVersion      = packageInfo.Get<string>("versionName");
            var appBuildNumber  = packageInfo.Get<int>    ("versionCode");

            var formattedStr = new StringBuilder().Append(appVersion).Append(" (").Append(appBuildNumber).Append(")");
            return formattedStr.ToString ();
        }
    }

    public static int GetBuildNumber()
    {
        using (
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (
            var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (
            var package = activity.Call<AndroidJavaObject>("getPackageName"))
        using (
            var packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
        using (
            var packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", package, 0))
        {
            return packageInfo.Get<int>("versionCode");
        }
    }
}
