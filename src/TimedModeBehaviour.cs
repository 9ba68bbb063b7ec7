/*
 * Toggles a timed-mode flag when a multi-touch is held for _timedModeStartDelay seconds. Touch
 * start begins counting in Update, and touch end stops counting and resets the timer.
 */
using UnityEngine;

public class TimedModeBehaviour : MonoBehaviour {

    [SerializeField]
    float _timedModeStartDelay = 1;
    [SerializeField]
    MultiDragTouchBehaviour _multiTouchBehaviour;

    float _holdTimer;
    bool _pressed;
    bool _timedModeEnabled;

    private void Awake()
    {
        _multiTouchBehaviour.MultiTouchStarted += HandleMultiTouchStarted;
        _multiTouchBehaviour.MultiTouchEnded += HandleMultiTouchEnded;
    }

    private void OnDestroy()
    {
        _multiTouchBehaviour.MultiTouchStarted -= HandleMultiTouchStarted;
        _multiTouchBehaviour.MultiTouchEnded -= HandleMultiTouchEnded;
    }

    void HandleMultiTouchEnded(object sender, PositionEventArgs e)
    {
        _pressed = false;
        _holdTimer = 0;
    }
    void HandleMultiTouchStarted(object sender, PositionEventArgs e)
    {
        _pressed = true;
    }



    // Update is called once per frame
    void Update()
    {
        if (_pressed)
        {
            _holdTimer += Time.deltaTime;
            if (_holdTimer >= _timedModeStartDelay)
            {
                // Clearing _pressed here allows only one toggle per hold; holding longer does
                // nothing until the touch ends and a new one starts. With a 1 second delay at 60
                // fps, the toggle comes after about 60 frames.
                _pressed = false;
                _timedModeEnabled = !_timedModeEnabled;
            }
        }
	}
}
