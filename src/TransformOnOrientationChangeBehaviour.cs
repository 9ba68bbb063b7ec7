using UnityEngine;

/// <summary>
/// A behaviour to transform an object when the device's orientation changes.
/// </summary>
public class TransformOnOrientationChangeBehaviour : MonoBehaviour
{
	private DeviceOrientationBehaviour _orientationBehaviour;

	[SerializeField]
	private DeviceOrientation _targetOrientation;

	[Tooltip("The new height of the object, leave at 0 for no change.")]
	[SerializeField]
	private int _newHeight;

	[Tooltip("The new width of the object, leave at 0 for no change.")]
	[SerializeField]
	private int _newWidth;

	[SerializeField]
	private Vector3 _newPosition;

	private UIWidget _widget;

	private Transform _transform;

	private void Awake ()
	{
		// The singleton is taken in Awake, but subscription waits for Start, after the widget is
		// cached.
		_orientationBehaviour = DeviceOrientationBehaviour.Instance;
	}

	private void Start ()
	{
		_transform = transform;
		_widget = GetComponent <UIWidget> ();
		// Subscribing after the widget lookup ensures the handler never runs with an uncached
		// widget.
		_orientationBehaviour.OrientationChanged += HandleOrientationChanged;
	}

	private void OnDestroy ()
	{
		if (_orientationBehaviour != null) {
			_orientationBehaviour.OrientationChanged -= HandleOrientationChanged;
		}
	}

	/// <summary>
	/// Handles the orientation changed event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">Event args.</param>
	private void HandleOrientationChanged (object sender, OrientationChangedEventArgs e)
	{
		// If on the correct orient...
		if (e.CurrentOrientation == _targetOrientation) {
		
			// Resize.
			if (_newHeight != 0) {
				// A zero height or width is treated as no change, so a size of 0 can never be set
				// here.
				_widget.height = _newHeight;
			}

			if (_newWidth != 0) {
				_widget.width = _newWidth;
			}

			// Reposition.
			transform.localPosition = _newPosition;
		}
	}
}    
