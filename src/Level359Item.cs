/*
 * Shows pw with a bubble sound once the x scale reaches 1.5 and hides it below that; the
 * activeSelf checks make the sound play once per crossing.
 */
using UnityEngine;

public class Level359Item : MonoBehaviour
{
    public AudioClip bubbleAudio;
    public GameObject pw;

    void Update()
    {
        if (!pw.activeSelf && transform.localScale.x >= 1.5f)
        {
            pw.SetActive(true);
            bubbleAudio.Play();
        }
        else if (pw.activeSelf && transform.localScale.x < 1.5f)
        {
            pw.SetActive(false);
        }
    }
}
