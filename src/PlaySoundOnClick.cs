/*
 * Plays a clip through SoundPlayer when this object receives an OnClick message; RequireComponent
 * makes Unity add a BoxCollider alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PlaySoundOnClick : MonoBehaviour
{
    #region Private Properties
    [SerializeField]
    private AudioClip m_clip;
    #endregion

    #region Private Methods

    private void OnClick()
    {
        LazySingletonBehaviour<SoundPlayer>.Instance.PlaySound(m_clip);
    }
    #endregion

}
