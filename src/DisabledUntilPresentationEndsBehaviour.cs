/*
 * Hides the target object from Start and shows it once the linked presentation raises its Ended
 * event.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class DisabledUntilPresentationEndsBehaviour : MonoBehaviour
{
	[SerializeField]
	PresentationBehaviour _presentation;
	
	[SerializeField]
	GameObject _gameObject;
	
	void Awake()
	{
		// Without a presentation nothing subscribes, so this component never reactivates the
		// object.
		if (_presentation != null)
			_presentation.Ended += HandleTrickTutorialEnded;
	}
	
	void Start()
	{
		_gameObject.SetActive(false);
	}

	void HandleTrickTutorialEnded (object sender, System.EventArgs e)
	{
		_gameObject.SetActive(true);
	}
}
