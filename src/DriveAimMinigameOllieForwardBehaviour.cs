using UnityEngine;

/// <summary>
/// Moves the minigame Ollie along its own up axis, the way it faces, while Driving is true.
/// </summary>
public class DriveAimMinigameOllieForwardBehaviour : MonoBehaviour {

	[SerializeField] private float _speed;
	[SerializeField] private bool _driving = true;

	public bool Driving {
		get { return _driving; }
		set { _driving = value; }
	}

	void Update () {
		if (_driving) {
			transform.position += transform.up * _speed * Time.deltaTime;
		}
	}
}
