/*
 * Plays the dino clip at start, then waits for the dragged dot to touch the object named
 * "dotSnapped". That contact hides the dot, shows the target's image, starts this object's
 * Animator and plays the rotate clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level370 : LevelBase
{
    private void Start()
    {
        dinoAudio.Play();
        dot.OnTriggerEnter2d.AddListener((coll) =>
        {
            // Other colliders are ignored, so the dot can pass over them freely.
            if (coll.name == "dotSnapped")
            {
                dot.gameObject.SetActive(false);
                AudioManager.PlaySnap();
                coll.GetComponent<Image>().enabled = true;
                GetComponent<Animator>().enabled = true;
                PlayRotate();
            }
        });
    }

    public void Win2()
    {
        Win();
    }

    public void PlayRotate()
    {
        rotateAudio.Play();
    }

    public void PlayShoot()
    {
        shootAudio.Play();
    }
    
    public AudioClip shootAudio;
    public AudioClip rotateAudio;
    public AudioClip dinoAudio;

    public TriggerEmitter dot;
}
