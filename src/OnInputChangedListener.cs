/*
 * Raises onInputChanged with this GameObject and the input's text when OnInputChanged runs. Get
 * adds the listener, logging an error, and not stopping, if the object has no UIInput.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Custom/On Input Changed Listener")]
public class OnInputChangedListener : MonoBehaviour
{
	public delegate void OnInputChangedDelegate(GameObject go, string newText);

	public event OnInputChangedDelegate onInputChanged;

	void OnInputChanged(UIInput input)
	{
		if (onInputChanged != null)
			onInputChanged(gameObject, input.text);
	}

	public static OnInputChangedListener Get(GameObject go)
	{
		GameUtils.EditorAssert(go.GetComponent<UIInput>() != null, "Danger: no UIInput on " + go.name + ". Are you sure you know what you're doing?");
		
		return GameUtils.GetOrCreateComponent<OnInputChangedListener>(go);
	}
}
