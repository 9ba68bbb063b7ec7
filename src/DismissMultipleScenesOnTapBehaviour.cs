/*
 * When this collider is pressed down, finds each listed name as a scene object and destroys it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DismissMultipleScenesOnTapBehaviour : MonoBehaviour 
{
	[SerializeField]
	private string [] _scenesToDismiss;
	
	#region Event Handlers
	void OnPress(bool pressed)
	{
		// Only the press-down call acts; the release call with false is ignored.
		if(pressed)
		{
			foreach(string scene in _scenesToDismiss)
			{
				Destroy(GameObject.Find(scene));
			}
		}
	}
	#endregion
}
