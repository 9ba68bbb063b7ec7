/*
 * Subscribes to a drag touch's position changes in Awake; the handler and Start have empty bodies.
 */
using UnityEngine;

public class TouchCalibrateBehaviour : MonoBehaviour {
    [SerializeField]
    DragTouchBehaviour _dragTouch;
    void Awake()
    {
        _dragTouch.PositionChanged += HandlePositionChanged;
    }

    void HandlePositionChanged(object sender, PositionEventArgs e)
    {

    }
    // Use this for initialization
	void Start () {
	
	}

}
