/*
 * Any trigger contact calls Level40.Bom, which ignores every call after the first.
 */
using UnityEngine;

public class level40_balon : MonoBehaviour
{
    public Level40 Level40;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Level40.Bom();
    }
}
