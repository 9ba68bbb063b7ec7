/*
 * Starts the assigned presentation in Start, so it begins when the object first becomes active.
 */
using UnityEngine;

public class PlayPresentationOnStartBehaviour : MonoBehaviour {

    [SerializeField]
    private PresentationBehaviour _presentation;

    void Start()
    {
        this._presentation.StartPresentation();
    }
}
