/*
 * Keeps the menu's labels, localisation key, level-load runnable and background tweens in step
 * with whichever ScrollingSlotBehaviour item becomes active. Each change restarts the new
 * context's background tween forward. If the previous tween is a different one, it plays in
 * reverse. The new tween is then remembered for the next change.
 */
using UnityEngine;

namespace MainMenu.Behaviours
{
    public class UpdateMenuContextBehaviour : MonoBehaviour
    {

        [SerializeField]
        private ScrollingSlotBehaviour _scrollingSlot;

        [SerializeField]
        private UILabel _informationLabel;

        [SerializeField]
        private UILabel _activeItemLabel;

        [SerializeField]
        private LabelLocalizerBehavior _localizer;

        [SerializeField]
        private RunRunnableOnMonitorReportedBehaviour _loadLevelRunnable;

        private UITweener _lastBackgroundAlpha;

        private void Awake()
        {
            // Subscribed in Awake so the handler is in place before the slot's Start runs.
            _scrollingSlot.ItemBecameActive += HandleItemBecameActive;
        }

        private void OnDestroy()
        {
	        if (_scrollingSlot != null)
            {
                _scrollingSlot.ItemBecameActive -= HandleItemBecameActive;
            }
        }

	    private void HandleItemBecameActive(object sender, MenuContextEventArgs e)
        {
            UpdateMenu(e.Context);
        }

        private void UpdateMenu(MenuContext context)
        {
            _informationLabel.text = context.Information;
            _informationLabel.color = context.InformationColor;

            _localizer.Key = context.HighlightMessage;
            _loadLevelRunnable.Runnable = context.LoadLevelRunnable;

            context.BackgroundTween.ResetToBeginning();
            context.BackgroundTween.PlayForward();

            // Example: moving from item A to item B reverses A's tween while B's plays forward.
            // Re-activating the same item only restarts its tween, and on the first change there
            // is no previous tween to reverse.
            if (IsActiveBackgroundDifferent(context.BackgroundTween) && IsPreviousBackgroundEnabled())
            {
                _lastBackgroundAlpha.PlayReverse();
            }

            _lastBackgroundAlpha = context.BackgroundTween;
        }

        private bool IsActiveBackgroundDifferent(UITweener current)
        {
            return current != _lastBackgroundAlpha;
        }

        private bool IsPreviousBackgroundEnabled()
        {
            return _lastBackgroundAlpha != null;
        }
    }
}
