/*
 * Three apple buttons each swap themselves for their "on" object. These swaps are independent and
 * play no part in winning. Any trigger contact with kurt hides it, swaps the rod objects and uses
 * DOTween to move the fish to the rod over 2 seconds with InOutQuad easing. When the move
 * completes, the guy turns happy and the win appears at the rod.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level89 : MonoBehaviour
{
    public AudioClip snapSound;
    public Button apple1Off, apple2Off, apple3Off;
    public GameObject apple1On, apple2On, apple3On;
    public TriggerEmitter kurt;
    public Transform fish;
    public GameObject oltaOff, oltaOn;
    public Image guy;
    public Sprite guyHappy;
    
    // Start is called before the first frame update
    void Start()
    {
        apple1Off.onClick.AddListener(() =>
        {
            apple1Off.gameObject.SetActive(false);
            apple1On.SetActive(true);
        });
        apple2Off.onClick.AddListener(() =>
        {
            apple2Off.gameObject.SetActive(false);
            apple2On.SetActive(true);
        });
        apple3Off.onClick.AddListener(() =>
        {
            apple3Off.gameObject.SetActive(false);
            apple3On.SetActive(true);
        });
        kurt.OnTriggerEnter2d.AddListener((coll) =>
        {
            AudioManager.instance.Play(snapSound);
            // Deactivating kurt stops further trigger events, so only one tween and one win start.
            kurt.gameObject.SetActive(false);
            oltaOff.SetActive(false);
            oltaOn.SetActive(true);
            fish.DOMove(oltaOn.transform.position, 2).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                guy.sprite = guyHappy;
                Instantiate(GameManager.instance.correctPrefab, oltaOn.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            });
        });
    }
}
