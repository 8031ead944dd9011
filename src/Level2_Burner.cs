/*
 * When a Player-tagged collider enters, turns on every burn point. The torch reads isEverything to
 * decide whether touching this burner wins.
 */
using UnityEngine;

public class Level2_Burner : MonoBehaviour
{
    public bool isEverything;

    public GameObject[] burnPoints;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            for (int i = 0; i < burnPoints.Length; i++)
            {
                burnPoints[i].SetActive(true);
            }
        }
    }
}
