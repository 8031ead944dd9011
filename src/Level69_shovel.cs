/*
 * When a Player-tagged collider enters the trigger, the hole object is shown and bump is hidden,
 * on every such entry.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level69_shovel : MonoBehaviour
{
    public GameObject hole, bump;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            hole.SetActive(true);
            bump.SetActive(false);
        }
    }
}
