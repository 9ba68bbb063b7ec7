/*
 * Takes no action: its Start method is empty and nothing is destroyed.
 */
using UnityEngine;

public class DestroyIfNotIPad : MonoBehaviour {

	void Start() {
	}
}
