/*
 * Outside the editor, destroys its GameObject in Awake unless the running platform equals the
 * chosen one.
 */
using UnityEngine;

public class DestroyIfNotPlatform : MonoBehaviour {

  [SerializeField]
  private RuntimePlatform m_platform;

  void Awake () {
    if (Application.isEditor) {
      return;
    }

    if (Application.platform != m_platform) {
      Destroy (gameObject);
    }
  }

}
