/*
 * The public method activates the assigned object when its own active flag is off; it never
 * deactivates the object.
 */
using UnityEngine;

namespace Behaviours
{
    public class EnableGameObjectOnInputFieldSubmitBehaviour : MonoBehaviour
    {
        [SerializeField]
        private GameObject _objectToEnable;

        public void EnableObject()
        {
            if(_objectToEnable.activeSelf == false)
            {
                _objectToEnable.SetActive(true);
            }
        }
    }    
}
