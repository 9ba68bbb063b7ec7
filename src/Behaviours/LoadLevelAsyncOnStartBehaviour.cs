/*
 * Loads the scene named in the inspector asynchronously each time StartLoad is invoked.
 */
using UnityEngine;

namespace Behaviours
{
	public class LoadLevelAsyncOnStartBehaviour : MonoBehaviour
	{
		#region Fields
		[SerializeField] 
		string _sceneName;
		#endregion

		#region Event Handlers
		public void StartLoad ()
		{
			Application.LoadLevelAsync(_sceneName);
		}
		#endregion
	}
}
