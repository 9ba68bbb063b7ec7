/*
 * Destroys the game object that holds the connection control singleton, if one exists, when this
 * component wakes.
 */
using UnityEngine;

namespace Behaviours
{
	public class DestroyConnectionControlOnAwakeBehaviour : MonoBehaviour
	{
		private void Awake ()
		{
			if (SingletonBehaviour<ConnectionControlSingleton>.Instance != null)
			{
				Destroy (SingletonBehaviour<ConnectionControlSingleton>.Instance.gameObject);
			}
		}
	}
}
