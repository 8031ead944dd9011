/*
 * Wiping the object named leke1 hides it and enables swiping on the face. A swipe replaces the
 * face with face2, and wiping leke2 hides it and wins the level.
 */
using UnityEngine;

public class Level328 : MonoBehaviour
{
    public AudioClip wipeAudio;
    public TriggerEmitter wipe;
    public SwipeableItem face;
    public GameObject face2;

    // Start is called before the first frame update
    void Start()
    {
        wipe.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.name == "leke1")
            {
                coll.gameObject.SetActive(false);
                wipeAudio.Play();
                // The face cannot be swiped until leke1 has been wiped.
                face.enabled = true;
            }
            else if (coll.name == "leke2")
            {
                wipeAudio.Play();

                coll.gameObject.SetActive(false);
                GameManager.WinGame(transform, 1f);
            }
        });

        face.onSwiped.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
            face.gameObject.ReplaceWith(face2.gameObject);
        });
    }


}
