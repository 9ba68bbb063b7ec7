/*
 * Plays an alpha tween forward whenever one of the touch areas is touched. When reappearance is
 * enabled, it plays the tween in reverse after a stretch with no touch held. Touch starts and ends
 * adjust a shared counter, and Update counts idle seconds only while that counter is at or below
 * zero.
 */
using UnityEngine;

public class FadeOutWhenTouchedBehaviour : MonoBehaviour
{
    [SerializeField]
    private DragTouchBehaviour[] _touchAreas;
    [SerializeField]
    private TweenAlpha _alphaTween;
    [SerializeField]
    private float _timeToReappear = 10.0f;
    [SerializeField]
    private bool _shouldReappearAfterDelay = false;

    private float _idleTime = 0.0f;
    private int _touchCount;

    #region Unity Callbacks

    private void Awake()
    {
        if (_touchAreas != null)
        {
            foreach (DragTouchBehaviour touchArea in _touchAreas)
            {
                touchArea.TouchStarted += HandleTouchStarted;
                touchArea.TouchEnded += HandleTouchEnded;
            }
        }
    }


    private void Start()
    {
        _touchCount = 0;
    }

    #endregion

    #region Event Handlers

    private void HandleTouchEnded(object sender, PositionEventArgs e)
    {
        _touchCount--;
    }

    private void HandleTouchStarted(object sender, PositionEventArgs e)
    {
        _touchCount++;
        // Plays the tween forward on every touch start; Update plays it in reverse once the idle
        // time runs out.
        _alphaTween.Play(true);
    }
    #endregion

    private void Update()
    {
        if (ShouldStartCountdown() && _shouldReappearAfterDelay)
        {
            _idleTime += Time.deltaTime;
            // Example: with the default 10 seconds and no touch held, after about ten seconds of
            // frames the tween reverses, the timer restarts from zero and the counter is set to
            // zero.
            if (_idleTime >= _timeToReappear)
            {
                _alphaTween.Play(false);
                _touchCount = 0;
                _idleTime = 0.0f;
            }
        }
    }

    bool ShouldStartCountdown()
    {
        return _touchCount <= 0;
    }
}
