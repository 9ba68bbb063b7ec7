/*
 * Destroys its own GameObject in Start on every platform, with no device check.
 */
using UnityEngine;

public class DestroyIfIpad : MonoBehaviour {

	void Start() {
		Destroy (gameObject);
	}
}
