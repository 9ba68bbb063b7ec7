/*
 * Re-raises NGUI's OnClick as the onClick event, passing this GameObject as the sender.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Custom/UIButtonEvent")]
public class UIButtonEvent : MonoBehaviour
{
	public delegate void OnClickDelegate(GameObject sender);

	public event OnClickDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

}
