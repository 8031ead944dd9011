/*
 * When an object tagged Player hits this cloud, it plays its own sound, turns off its collider and
 * dragging and starts its animation. It also swaps the other audio source to a non-looping laugh,
 * which plays 1.3 seconds later as the correct marker spawns and wins on destruction.
 */
using UnityEngine;

public class Level32_new_cloud : MonoBehaviour
{
    public Animator anim;

    public AudioSource ciglikSource;
    public AudioClip gulmeClip;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.CompareTag("Player")){
            GetComponent<AudioSource>().Play();
            ciglikSource.Stop();
            ciglikSource.clip = gulmeClip;
            ciglikSource.loop = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<DraggableItemV2>().enabled = false;
            anim.Play("anim");
            this.WaitAndDo(1.30f, () =>
            {
                ciglikSource.Play();
                Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
            });
        }
    }


}
