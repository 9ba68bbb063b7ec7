/*
 * Deactivates the assigned object whenever this object receives OnClick.
 */
using UnityEngine;

public class HideObjectOnClickBehaviour : MonoBehaviour
{

    [SerializeField]
    private GameObject _objectToHide;

    void OnClick()
    {
        _objectToHide.SetActive(false);
    }
}
