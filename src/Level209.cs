/*
 * Tapping the lid hides it with a sound. When the donut's trigger fires, the sad face is replaced
 * by the happy one, the donut is hidden and the win prefab appears after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level209 : MonoBehaviour
{
    public AudioClip openSound;
    public Button kapak;
    public TriggerEmitter donut;
    public GameObject sad, happy;
    
    // Start is called before the first frame update
    void Start()
    {
        kapak.onClick.AddListener(() =>
        {
            AudioManager.instance.Play(openSound);
            kapak.gameObject.SetActive(false);
        });
        
        donut.OnTriggerEnter2d.AddListener(coll =>
        {
            sad.SetActive(false);
            happy.SetActive(true);
            // Deactivating the donut stops further trigger events, so the win is scheduled once.
            donut.gameObject.SetActive(false);
            
            this.WaitAndDo(1.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }
}
