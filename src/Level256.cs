/*
 * Polls the device orientation each frame. The first time GameManager reports it upside down, the
 * level plays the sound, makes every bully sad and sends it upward, and shows the win prefab 1.5
 * seconds later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level256 : MonoBehaviour
{
    public AudioClip ses;
    public Image hero;
    public Sprite heroHappy;
    public RectTransform[] bullies;
    public Sprite bullySad;

    bool over;

    void Start()
    {
        
    }

    private void Update()
    {
        if (over) { return; }

        if(GameManager.orientation == DeviceOrientation.PortraitUpsideDown)
        {
            over = true;
            ses.Play();
            foreach (var bully in bullies)
            {
                bully.GetComponent<Image>().sprite = bullySad;
                bully.GetComponent<Image>().SetNativeSize();
                // Speed-based, so 400 is units per second on the way to y 5000.
                bully.DOAnchorPosY(5000, 400).SetSpeedBased();
            }
            hero.sprite = heroHappy;
            this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        }
    }
}
