/*
 * Each frame, in the editor as well, reorders the listed UI items so a higher anchored Y comes
 * earlier in sibling order, which draws lower items on top.
 */
using System.Collections.Generic;

using UnityEngine;

[ExecuteAlways]
public class CanvasDepthSorter : MonoBehaviour
{
    public List<RectTransform> items;

    void Update()
    {
        // The difference is scaled by 100 and truncated, so items within 0.01 units compare equal.
        // For example, x at 50 and y at 20 gives -3000, which puts x first.
        items.Sort((RectTransform x, RectTransform y) => ((int)((y.anchoredPosition.y - x.anchoredPosition.y) * 100)));
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].GetSiblingIndex() != i) {
                items[i].SetSiblingIndex(i);
            }
        }
    }

    /// <summary>
    /// Reset refills the list from the direct children.
    /// </summary>
    void Reset() {
        items = new List<RectTransform>();
        foreach(Transform t in transform) {
            items.Add(t.GetComponent<RectTransform>());
        }
    }
}
