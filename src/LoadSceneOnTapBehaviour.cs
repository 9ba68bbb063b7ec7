/*
 * Loads the scene named in the inspector when the object receives an OnClick message. The
 * BoxCollider is required so the object can be clicked.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class LoadSceneOnTapBehaviour : MonoBehaviour
{
    [SerializeField] private string _sceneName;

    private void OnClick()
    {
        Application.LoadLevel(_sceneName);
    }
}
