/*
 * The cat grows to 1.5x scale when its trigger touches food, which it hides. Pressing the button
 * then plays anim2 with a jump sound if the cat has grown, or anim1 with a fall sound if it has
 * not. Each press disables the button and the cat's box collider until Res re-enables them. Fail
 * and Win place the result prefab under the parent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level205_cat : MonoBehaviour
{
    public AudioClip fallSound, jumpSound, eatSound;
    public Button btn;
    private bool big;
    // Start is called before the first frame update
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            GetComponent<BoxCollider2D>().enabled = false;
            btn.interactable = false;

            if (big)
            {
                AudioManager.instance.Play(jumpSound);
                GetComponent<Animator>().Play("anim2");
            }
            else
            {
                AudioManager.instance.Play(fallSound);
                GetComponent<Animator>().Play("anim1");
            }
        });

        GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(coll =>
        {
            // Never reset, so once fed the cat takes the jump branch on every later press.
            big = true;
            coll.gameObject.SetActive(false);
            AudioManager.instance.Play(eatSound);
            // Eases out past 1.5 and settles there, giving a small overshoot.
            transform.DOScale(1.5f, 0.5f)
                .SetEase(Ease.OutBack);
        });
    }

    public void Res()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        btn.interactable = true;
    }

    public void Fail()
    {
        Instantiate(GameManager.instance.wrongPrefab, transform.parent);
    }
    
    public void Win()
    {
        Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
    }
}
