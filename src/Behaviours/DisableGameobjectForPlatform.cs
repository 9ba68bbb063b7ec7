/*
 * On Awake, deactivates the assigned object when the running platform is in the list and activates
 * it otherwise; an empty list leaves it active.
 */
using UnityEngine;

namespace Behaviours
{
    public class DisableGameobjectForPlatform : MonoBehaviour
    {
        [SerializeField]
        private RuntimePlatform[] _disableOnPlatform;

        [SerializeField]
        private GameObject _gameobjectToDisable;

        private void Awake()
        {
            foreach(RuntimePlatform platform in _disableOnPlatform){
                if(Application.platform == platform){
                    _gameobjectToDisable.SetActive(false);
                    return;
                }
            }

            // Reached only when no list entry matched.
            _gameobjectToDisable.SetActive(true);
        }
    }    
}
