/*
 * Runs a road-crossing level. Two cars shuttle across the road in opposite directions while the
 * player swipes a Closed sign to flip it to Open. The first car to finish a pass after the sign is
 * open ends the traffic loop. The cop then moves in, car1 drives to its target, the guy walks
 * across, and the level is won. isOpen links the swipe to the car loop, and the shared over flag
 * makes sure the ending runs only once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level380 : LevelBase
{
    public AudioClip swishAudio;
    public AudioClip moveAudio;
    public AudioSource trafficAudio;
    
    public SwipeableItem signClosed;
    public GameObject signOpen;
    public Image car1;
    public Image car2;
    public Sprite[] carSprites;
    public RectTransform guy;
    public RectTransform guyTarget;
    public RectTransform cop;
    public RectTransform copTarget;
    public RectTransform carTarget;

    /// <summary>
    /// Set 1 s after the Closed sign has shrunk away; car passes that end before then keep looping.
    /// </summary>
    public bool isOpen;

    private void Start()
    {
        signClosed.onSwiped.AddListener(
        () =>
        {
            swishAudio.Play();

            // Shrinking x to 0 and then scaling the Open sign to full size flips the sign over 1 s
            // in total.
            signClosed.transform.DOScale(new Vector3(0, 1,1), 0.5f)
                                .SetEase(Ease.Linear)
                                .OnComplete(() =>
                                {
                                    signOpen.SetActive(true);

                                    signOpen.transform.DOScale(new Vector3(1, 1, 1), 0.5f)
                                            .SetEase(Ease.Linear)
                                            .OnComplete(() =>
                                            {
                                                AudioManager.PlaySnap();
                                            });

                                    this.WaitAndDo(1f, () =>
                                    {
                                        isOpen = true;
                                    });
                                });
        });

        MoveCar(car1);
        MoveCar(car2);
    }

    private void MoveCar(Image car)
    {
        // Each pass picks a random sprite from carSprites.
        car.sprite = carSprites[Random.Range(0, carSprites.Length)];
        
        if (car == car1)
        {
            // car1 always restarts at x = -750 and car2 at 750. Each then tweens to the mirrored x
            // over 0.5 s after a random 0–0.2 s delay, so car1 crosses from left to right.
            car.rectTransform.anchoredPosition = car.rectTransform.anchoredPosition.Set(x: -750);
        }

        if (car == car2)
        {
            car.rectTransform.anchoredPosition = car.rectTransform.anchoredPosition.Set(x: 750);
        }

        car.rectTransform.DOAnchorPos(new Vector2(-car.rectTransform.anchoredPosition.x, car.rectTransform.anchoredPosition.y), 0.5f)
            .SetDelay(Random.value * 0.2f)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                // Whichever car finishes first after isOpen sets over. The other car then returns
                // here and stops looping.
                if (over)
                    return;

                if (isOpen)
                {
                    over = true;

                    cop.DOAnchorPos(copTarget.anchoredPosition, 1f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        trafficAudio.Stop();

                        this.WaitAndDo(1f, () =>
                        {
                            // car1 is put back at its left start before it drives to carTarget.
                            car1.rectTransform.anchoredPosition = car1.rectTransform.anchoredPosition.Set(x: -750);

                            car1.rectTransform.DOAnchorPos(carTarget.anchoredPosition, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                // Moving the guy to the last sibling draws it above the other UI
                                // elements under the same parent.
                                guy.SetAsLastSibling();
                                moveAudio.Play();

                                guy.DOAnchorPos(guyTarget.anchoredPosition, 1f).OnComplete(() =>
                                {
                                    Win(null, 1.5f);
                                });
                            });
                        });
                    });

                    return;
                }

                // While the sign is still closed, the car starts another pass from its own side.
                MoveCar(car);
            });
    }
}
