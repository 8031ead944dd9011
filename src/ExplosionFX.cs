/*
 * Raises OnExploded and then destroys its own GameObject when triggered.
 */
using UnityEngine;
using UnityEngine.Events;

public class ExplosionFX : MonoBehaviour
{
    public UnityEvent OnExploded = new UnityEvent();

    public void _InternalExploded() {
        OnExploded?.Invoke();
        Destroy(gameObject);
    }
}
