/*
 * On the first Player contact with the trigger, this opens the fridge sprite, plays this object's
 * AudioSource and hides its own Image. After a 1f WaitAndDo delay, it spawns corr at the fridge
 * under the same parent and calls WinOnDestroyed on it. The over flag ignores later contacts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Lv26_fil : MonoBehaviour
{
    public AutoDestroySelf corr;

    public Image fridge;
    public Sprite fridgeOpen;

    private bool over;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (over) return;
            over = true;

            fridge.sprite = fridgeOpen;

            GetComponent<AudioSource>().Play();

            GetComponent<Image>().enabled = false;

            this.WaitAndDo(1f, () =>
            {
                Instantiate(corr, fridge.transform.position, Quaternion.identity, transform.parent).WinOnDestroyed();
            });
        }
    }
}
