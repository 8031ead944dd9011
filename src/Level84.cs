/*
 * Any trigger contact with the gift hides it, shows the happy kid sprite, plays a sound and wins
 * after 0.5 seconds. Start also hides weeklyButton and shows giftButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level84 : MonoBehaviour
{
    public Image kid;
    public TriggerEmitter gift;
    public Sprite kidHappy;

    public GameObject weeklyButton, giftButton;
    // Start is called before the first frame update
    void Start()
    {
        gift.OnTriggerEnter2d.AddListener((coll) =>
        {
            // Deactivating the gift stops further trigger events, so the win is scheduled once.
            // Contacts of any tag count.
            gift.gameObject.SetActive(false);
            kid.sprite = kidHappy;
            GetComponent<AudioSource>().Play();
            this.WaitAndDo(0.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
        weeklyButton.SetActive(false);
        giftButton.SetActive(true);
    }
}
