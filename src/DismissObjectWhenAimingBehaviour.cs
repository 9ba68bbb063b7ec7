/*
 * Deactivates the assigned object as soon as the aim behaviour raises AimStarted; nothing here
 * reactivates it. The aim behaviour must be assigned before Awake, because Awake subscribes to it
 * without a null check.
 */
using UnityEngine;

public class DismissObjectWhenAimingBehaviour : MonoBehaviour
{
    [SerializeField]
    private AimOllieOneTouchBehaviour _aimBehaviour;
    [SerializeField]
    private GameObject _objectToDismiss;

    private void Awake()
    {
        _aimBehaviour.AimStarted += HandleAimStarted;
    }

    private void OnDestroy()
    {
        if(_aimBehaviour != null)
        {
            _aimBehaviour.AimStarted -= HandleAimStarted;
        }
    }

    private void HandleAimStarted(object sender, AimEventArgs e)
    {
        _objectToDismiss.SetActive(false);
    }
}
