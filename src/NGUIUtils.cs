/*
 * Helpers for NGUI tweens, in two groups. The list helpers start, sample or poll a set of
 * UITweener components. WaitForListToAnimate is a coroutine that yields one frame at a time until
 * ListFinishedAnimating reports true. The offscreen helpers find where a widget tree must sit to
 * lie just past a chosen screen edge. ComputeOffscreenWorldPosition combines the edge point from
 * ScreenEdgeFromSide with the half-size push from WorldOffsetFromSide, and
 * ComputeOffscreenLocalPosition turns that into the parent's space for use as a tween endpoint.
 */
using UnityEngine;
using System.Collections.Generic;

public static class NGUIUtils
{
    #region Lists of Tweeners

    public static void PlayList(IEnumerable<UITweener> tweenerList, bool forward = true, bool reset = true)
    {
        // A null list logs a warning and returns without playing anything.
        if(tweenerList == null)
        {
            DebugLogManager.LogWarning("PlayList: tweenerList was null", DebugLogManager.Category.None);
            return;
        }

        foreach(var tweener in tweenerList)
        {
            // Each tweener is enabled first so its update runs. With reset set, each one restarts
            // from its start instead of resuming from its current factor.
            if (!tweener.enabled)
            {
                tweener.enabled = true;
            }

            if (reset)
                tweener.ResetToBeginning();

            tweener.Play(forward);
        }
    }

    /// <summary>
    /// Disabled tweeners are ignored. A Once tweener counts as finished at factor 0 or 1, so one
    /// that has not started passes as well as one that has ended. An enabled Loop or PingPong
    /// tweener never finishes and makes the result false. An empty list gives true.
    /// </summary>
    public static bool ListFinishedAnimating(IEnumerable<UITweener> tweenerList)
    {
        foreach (var tweener in tweenerList)
        {
            if (tweener.enabled)
            {
                switch (tweener.style)
                {
                    case UITweener.Style.Once:
                        if (tweener.tweenFactor < 1 && tweener.tweenFactor > 0)
                            return false;
                        break;
                    case UITweener.Style.Loop:
                    case UITweener.Style.PingPong:
                        return false;
                }
            }
        }

        return true;
    }

    public static System.Collections.IEnumerator WaitForListToAnimate(IEnumerable<UITweener> tweenerList)
    {
        // Polls once per frame, so an enabled looping tweener in the list keeps this coroutine
        // running indefinitely.
        while (!ListFinishedAnimating(tweenerList))
            yield return null;
    }

    public static void SetListTweenFactor(IEnumerable<UITweener> tweenerList, float factor, bool finished = false)
    {
        // Jumps every tweener, enabled or not, straight to the given factor through Sample,
        // without playing it.
        foreach (var tweener in tweenerList)
        {
            tweener.Sample(factor, finished);
        }
    }

    #endregion

    #region Tweener Helpers

    public static Vector3 ComputeOffscreenWorldPosition(Transform root, Camera camera, UIAnchor.Side side, float depthOffset)
    {
        //get the bounds and offset for the desired offscreen position
        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(root);
        // Offset from the bounds centre back to the root's pivot, so the result positions the
        // pivot and not the centre.
        Vector3 offset = root.position - bounds.center;

        //get the offscreen position and apply the total offset to it
        Vector3 offscreenOffset = WorldOffsetFromSide(side, bounds);
        Vector3 offscreenPosition = ScreenEdgeFromSide(side, camera, depthOffset);

        // The total offset is the outward half-size push plus the centre-to-pivot correction.
        // Example: a widget 200 wide on the Left side gets x −100 from its extents, so its right
        // edge lands on the screen's left edge.
        offscreenOffset += offset;

        // ScreenToWorldPoint reads z as the distance from the camera, so depthOffset sets how far
        // in front of the camera the point is taken.
        Vector3 offscreenWorldPosition = camera.ScreenToWorldPoint(offscreenPosition);
        offscreenWorldPosition += offscreenOffset;

        // For Left and Right, world y is forced to 0; for Top and Bottom, world x is. Corner and
        // centre sides keep both axes.
        if (side == UIAnchor.Side.Left || side == UIAnchor.Side.Right)
            offscreenWorldPosition.y = 0;
        else if (side == UIAnchor.Side.Top || side == UIAnchor.Side.Bottom)
            offscreenWorldPosition.x = 0;

        return offscreenWorldPosition;
    }

    public static Vector3 ComputeOffscreenLocalPosition(Transform root, Camera camera, UIAnchor.Side side, float depthOffset)
    {
        Vector3 offscreenWorldPosition = ComputeOffscreenWorldPosition(root, camera, side, depthOffset);
        
        // Without a parent, local and world space are the same, so the world point is returned
        // unchanged.
        if (root.parent)
            return root.parent.InverseTransformPoint(offscreenWorldPosition);

        return offscreenWorldPosition;
    }

    /// <summary>
    /// Offsets are the bounds' half-size on each axis, pointing outward: left and bottom are
    /// negative, right and top positive, centre zero. Center and any unlisted side give zero on
    /// both axes.
    /// </summary>
    public static Vector3 WorldOffsetFromSide(UIAnchor.Side side, Bounds worldBounds)
    {
        switch (side)
        {
            case UIAnchor.Side.BottomLeft:
                return new Vector3(GetHOffsetLeft(worldBounds), GetVOffsetBottom(worldBounds), 0);
            case UIAnchor.Side.Left:
                return new Vector3(GetHOffsetLeft(worldBounds), GetVOffsetCenter(worldBounds), 0);
            case UIAnchor.Side.TopLeft:
                return new Vector3(GetHOffsetLeft(worldBounds), GetVOffsetTop(worldBounds), 0);
            case UIAnchor.Side.Top:
                return new Vector3(GetHOffsetCenter(worldBounds), GetVOffsetTop(worldBounds), 0);
            case UIAnchor.Side.TopRight:
                return new Vector3(GetHOffsetRight(worldBounds), GetVOffsetTop(worldBounds), 0);
            case UIAnchor.Side.Right:
                return new Vector3(GetHOffsetRight(worldBounds), GetVOffsetCenter(worldBounds), 0);
            case UIAnchor.Side.BottomRight:
                return new Vector3(GetHOffsetRight(worldBounds), GetVOffsetBottom(worldBounds), 0);
            case UIAnchor.Side.Bottom:
                return new Vector3(GetHOffsetCenter(worldBounds), GetVOffsetBottom(worldBounds), 0);
            case UIAnchor.Side.Center:
            default:
                return new Vector3(GetHOffsetCenter(worldBounds), GetVOffsetCenter(worldBounds));
        }
    }

    /// <summary>
    /// Picks the matching point on the camera's pixel rectangle, in screen pixels with the origin
    /// at the bottom left. Example: TopRight on a full-screen 1024x768 camera gives (1024, 768,
    /// depthOffset).
    /// </summary>
    public static Vector3 ScreenEdgeFromSide(UIAnchor.Side side, Camera camera, float depthOffset = 0)
    {
        Rect pixelRect = camera.pixelRect;

        switch (side)
        {
            case UIAnchor.Side.BottomLeft:
                return new Vector3(GetHLeft(pixelRect), GetVBottom(pixelRect), depthOffset);
            case UIAnchor.Side.Left:
                return new Vector3(GetHLeft(pixelRect), GetVMiddle(pixelRect), depthOffset);
            case UIAnchor.Side.TopLeft:
                return new Vector3(GetHLeft(pixelRect), GetVTop(pixelRect), depthOffset);
            case UIAnchor.Side.Top:
                return new Vector3(GetHMiddle(pixelRect), GetVTop(pixelRect), depthOffset);
            case UIAnchor.Side.TopRight:
                return new Vector3(GetHRight(pixelRect), GetVTop(pixelRect), depthOffset);
            case UIAnchor.Side.Right:
                return new Vector3(GetHRight(pixelRect), GetVMiddle(pixelRect), depthOffset);
            case UIAnchor.Side.BottomRight:
                return new Vector3(GetHRight(pixelRect), GetVBottom(pixelRect), depthOffset);
            case UIAnchor.Side.Bottom:
                return new Vector3(GetHMiddle(pixelRect), GetVBottom(pixelRect), depthOffset);
            case UIAnchor.Side.Center:
            default:
                return new Vector3(GetHMiddle(pixelRect), GetVMiddle(pixelRect), depthOffset);
        }
    }

    /// <summary>
    /// Pixel-rectangle edges. In screen space y grows upward, so yMax is the top.
    /// </summary>
    static float GetHLeft(Rect pixelRect)                 { return pixelRect.xMin; }
    static float GetHMiddle(Rect pixelRect)               { return pixelRect.center.x; }
    static float GetHRight(Rect pixelRect)                { return pixelRect.xMax; }
    static float GetVTop(Rect pixelRect)                  { return pixelRect.yMax; }
    static float GetVMiddle(Rect pixelRect)               { return pixelRect.center.y; }
    static float GetVBottom(Rect pixelRect)               { return pixelRect.yMin; }
    
    /// <summary>
    /// Signed half extents that move a point from the bounds' centre out to its edge along each
    /// axis.
    /// </summary>
    static float GetHOffsetLeft(Bounds worldBounds)       { return -worldBounds.extents.x; }
    static float GetHOffsetCenter(Bounds worldBounds)     { return 0; }
    static float GetHOffsetRight(Bounds worldBounds)      { return worldBounds.extents.x; }
    static float GetVOffsetTop(Bounds worldBounds)        { return worldBounds.extents.y; }
    static float GetVOffsetCenter(Bounds worldBounds)     { return 0; }
    static float GetVOffsetBottom(Bounds worldBounds)     { return -worldBounds.extents.y; }

    #endregion
}
