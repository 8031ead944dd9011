/*
 * Extension methods that test whether a RectTransform appears on screen by projecting its four
 * world corners through a camera.
 */
using UnityEngine;
using UnityEngine.UI;

public static class RendererExtensions
{
    /// <summary>
    /// Returns 0 to 4; Rect.Contains with a Vector3 checks only x and y, so the projected depth is
    /// not considered.
    /// </summary>
    private static int CountCornersVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        Rect screenBounds = new Rect(0f, 0f, Screen.width, Screen.height);
        Vector3[] objectCorners = new Vector3[4];
        int visibleCorners = 0;

        rectTransform.GetWorldCorners(objectCorners);

        Vector3 tempScreenSpaceCorner;
        for (var i = 0; i < objectCorners.Length; i++)
        {
            tempScreenSpaceCorner = camera.WorldToScreenPoint(objectCorners[i]);
            if (screenBounds.Contains(tempScreenSpaceCorner))
            {
                visibleCorners++;
            }
        }
        return visibleCorners;
    }

    /// <summary>
    /// Fully visible needs all four corners; IsVisibleFrom needs just one.
    /// </summary>
    public static bool IsFullyVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) == 4;
    }

    public static bool IsVisibleFrom(this RectTransform rectTransform, Camera camera)
    {
        return CountCornersVisibleFrom(rectTransform, camera) > 0;
    }
}
