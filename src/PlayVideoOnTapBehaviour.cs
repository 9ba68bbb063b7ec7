/*
 * NGUI sends OnPress to objects with a collider. The linked video starts on press, not on release.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PlayVideoOnTapBehaviour : MonoBehaviour
{
    [SerializeField]
    private PlayVideoBehaviour _firstRunVideo;

    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            _firstRunVideo.Play();
        }
    }
}
