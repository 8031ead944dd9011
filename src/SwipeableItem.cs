using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A swipe on this object: a press that moves at least minDistance before it is lifted raises
/// onSwiped, and the swipe option whose direction lies within its angle of the swipe raises its own
/// event too. While the component is disabled nothing is raised.
/// </summary>
public class SwipeableItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// One direction the scene listens for, such as up or left.
    /// </summary>
    [Serializable]
    public class SwipeOption
    {
        public Vector2 direction = Vector2.up;
        public float maxAngle = 45;
        public UnityEvent onSwiped = new UnityEvent();
    }

    public float minDistance = 50;
    public SwipeOption[] swipeOptions = new SwipeOption[0];
    public UnityEvent onSwiped = new UnityEvent();

    private Vector2? pressPos;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (pressPos == null) return;
        Vector2 swipe = eventData.position - pressPos.Value;
        pressPos = null;
        if (!enabled || swipe.magnitude < minDistance) return;

        onSwiped.Invoke();
        foreach (var option in swipeOptions)
        {
            if (Vector2.Angle(option.direction, swipe) <= option.maxAngle)
            {
                option.onSwiped.Invoke();
                return;
            }
        }
    }
}
