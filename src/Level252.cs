/*
 * Each pipe waits for its own named target to enter its trigger. On a match, the pipe is swapped
 * for its placed version. The second pipe to connect calls End, which plays the sound, shows the
 * items and schedules the win.
 */
using UnityEngine;

public class Level252 : LevelBase
{
    public AudioSource ses;
    public TriggerEmitter boru1, boru2;
    public GameObject boru1_2, boru2_2;
    public GameObject[] items;

    private void Start() {

        boru1.OnTriggerEnter2d.AddListener((coll) => {
            if(coll.name == "trig1") {
                AudioManager.PlaySnap();
                boru1.gameObject.ReplaceWith(boru1_2);
                // The other pipe's placed object being active shows that the other pipe is already
                // done. End therefore runs from whichever connection comes second.
                if(boru2_2.activeSelf) {
                    End();
                }
            }
        });
        boru2.OnTriggerEnter2d.AddListener((coll) => {
            if(coll.name == "trig2") {
                AudioManager.PlaySnap();
                boru2.gameObject.ReplaceWith(boru2_2);
                if(boru1_2.activeSelf) {
                    End();
                }
            }
        });
    }

    private void End() {
        ses.Play();
        foreach(GameObject item in items) {
            item.gameObject.SetActive(true);
        }
        Win(null, 1.5f);
    }
}
