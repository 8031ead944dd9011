/*
 * Raises press, release, enter and exit UnityEvents from Unity's mouse callbacks, which fire for
 * objects with colliders rather than UI graphics. Setting interactable to false suppresses all
 * four.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonTrigger : MonoBehaviour
{
    public bool interactable = true;
    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onEnter = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();
    public UnityEvent onExit = new UnityEvent();
    /// <summary>
    /// Other scripts can read this value, but only the mouse callbacks change it.
    /// </summary>
    public bool isPressing {get; private set;}


    void OnMouseDown()
    {
        if (!interactable) return;
        
        isPressing = true;
        onPress?.Invoke();
    }

    void OnMouseUp()
    {
        if (!interactable) return;
        isPressing = false;
        onRelease?.Invoke();
    }

    void OnMouseEnter()
    {
        if (!interactable) return;
        onEnter?.Invoke();
    }

    void OnMouseExit()
    {
        if (!interactable) return;
        onExit?.Invoke();
    }
}
