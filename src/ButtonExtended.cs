/*
 * Turns UI pointer events into UnityEvents and tracks whether the object is held down. Press and
 * release also have variants that pass the PointerEventData along.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonExtended : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool interactable = true;
    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();
    public UnityEvent onEnter = new UnityEvent();
    public UnityEvent onExit = new UnityEvent();
    public UnityEvent<PointerEventData> onPressExtended = new PointerEvent();
    public UnityEvent<PointerEventData> onReleaseExtended = new PointerEvent();
    public bool isPressing;

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        // When interactable is false, every handler returns early, including pointer up. If the
        // flag turns off mid-press, isPressing stays true.
        if (!interactable) return;
        isPressing = true;
        onPress?.Invoke();
        onPressExtended?.Invoke(eventData);
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (!interactable) return;
        onEnter?.Invoke();
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        if (!interactable) return;
        onExit?.Invoke();
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (!interactable) return;
        isPressing = false;
        onRelease?.Invoke();
        onReleaseExtended?.Invoke(eventData);
    }
}

/// <summary>
/// A concrete, serializable subclass is needed because Unity serializes a generic UnityEvent only
/// through a non-generic type.
/// </summary>
[Serializable]
public class PointerEvent : UnityEvent<PointerEventData>
{
}
