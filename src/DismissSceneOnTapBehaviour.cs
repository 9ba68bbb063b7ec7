/*
 * Destroys the assigned object when this collider is pressed down; releases are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DismissSceneOnTapBehaviour : MonoBehaviour
{
	[SerializeField]
	private GameObject _objectToDestroy;
	
	#region Event Handlers
	void OnPress(bool pressed) 
	{
		if(pressed)
		{
			Destroy(_objectToDestroy);
		}
	}
	#endregion
}
