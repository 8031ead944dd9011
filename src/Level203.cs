/*
 * Waits for a draggable item to touch the target trigger, then locks the item there, stops the
 * level audio, plays the kid's audio, swaps in the happy sprite after one second and shows the win
 * prefab after two.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level203 : MonoBehaviour
{
    public AudioClip smileSound;
    public TriggerEmitter item;
    public BoxCollider2D target;
    public Image kid;
    public Sprite kidHappy;
    
    
    // Start is called before the first frame update
    void Start()
    {
        item.OnTriggerEnter2d.AddListener(coll =>
        {
            GetComponent<AudioSource>().Stop();
            kid.GetComponent<AudioSource>().Play();
            item.GetComponent<DraggableItemV2>().enabled = false;
            item.transform.position = coll.transform.position;
            
            this.WaitAndDo(1f, () =>
            {
                kid.sprite = kidHappy;
                AudioManager.instance.Play(smileSound);
            });
            
            this.WaitAndDo(2f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();   
            });
        });
    }

    // Update is called once per frame
    void Update()
    {
        // The target collider is enabled only while the item's x scale is at least 1.5, so a
        // smaller item cannot trigger the win. Each branch acts only when the collider's state has
        // to change.
        if (item.transform.localScale.x < 1.5f && target.enabled)
        {
            target.enabled = false;
            return;
        }
        
        if (item.transform.localScale.x >= 1.5f && !target.enabled)
        {
            target.enabled = true;
        }
    }
}
