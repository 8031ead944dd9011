using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hands this object's 2D trigger and collision messages on as events, so a level script can listen
/// to a child's contacts. While the component is disabled it stays silent.
/// </summary>
public class TriggerEmitter : MonoBehaviour
{
    public UnityEvent<Collider2D> OnTriggerEnter2d = new UnityEvent<Collider2D>();
    public UnityEvent<Collider2D> OnTriggerStay2d = new UnityEvent<Collider2D>();
    public UnityEvent<Collider2D> OnTriggerExit2d = new UnityEvent<Collider2D>();
    public UnityEvent<Collision2D> OnCollisionEnter2d = new UnityEvent<Collision2D>();
    public UnityEvent<Collision2D> OnCollisionExit2d = new UnityEvent<Collision2D>();

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (enabled) OnTriggerEnter2d.Invoke(collision);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (enabled) OnTriggerStay2d.Invoke(collision);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (enabled) OnTriggerExit2d.Invoke(collision);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (enabled) OnCollisionEnter2d.Invoke(collision);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (enabled) OnCollisionExit2d.Invoke(collision);
    }
}
