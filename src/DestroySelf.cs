/*
 * Exposes a public method that destroys this component's GameObject when other components or
 * events call it.
 */
using UnityEngine;


public class DestroySelf : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
