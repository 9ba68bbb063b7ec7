/*
 * At startup this immediately replaces the current scene: iPhone players go to "MainMenuScene",
 * and every other platform, the editor included, goes to "DriveScene", with each choice logged.
 */
using UnityEngine;

namespace Behaviours
{
    public class LoadInitialSceneForPlatform : MonoBehaviour
    {
        private void Awake()
        {
            DebugLogManager.Log("LoadInitialSceneForPlatform+Current Platform = " + Application.platform);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                DebugLogManager.Log("LoadInitialSceneForPlatform+Loading IPhone");
                Application.LoadLevel("MainMenuScene");
            }
            else
            {
                DebugLogManager.Log("LoadInitialSceneForPlatform+Loading Android");
                Application.LoadLevel("DriveScene");
            }
        }
    }
}
