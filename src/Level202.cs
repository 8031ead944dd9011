/*
 * Runs a puzzle in which the buttons must be pressed in array order. Each correct press hides that
 * button, and a press out of order shows a wrong marker at that button and resets the round
 * through Res. On the fifth correct press the rocket flies off and its child flame pulses. Update
 * keeps isLeft in step with the device orientation. If the device is in landscape-left at launch,
 * the win prefab appears after two seconds; otherwise the wrong prefab appears, and its
 * destruction calls Res.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level202 : MonoBehaviour
{
    public AudioClip rocketSound;
    public AudioClip blinkSound;
    /// <summary>
    /// Captured in Start so Res can put the rocket back after a launch.
    /// </summary>
    private Vector2 startPos = Vector2.zero;
    
    
    public ButtonExtended[] btns;
    public RectTransform rocket;
    
    /// <summary>
    /// Index of the next expected button, which is also the number of buttons already pressed
    /// correctly.
    /// </summary>
    private int count = 0;

    private bool isLeft;
    // Start is called before the first frame update
    void Start()
    {
        startPos = rocket.GetComponent<RectTransform>().anchoredPosition;
        
        for (int i = 0; i < btns.Length; i++)
        {
            // Copied per iteration so each listener keeps its own index instead of sharing i.
            int curInd = i;
            
            btns[i].onPress.AddListener(() =>
            {
                if (count == curInd)
                {
                    AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                    count++;
                    btns[curInd].gameObject.SetActive(false);

                    // The launch fires only when count reaches exactly five, after presses on
                    // buttons 0 through 4.
                    if (count == 5)
                    {
                        AudioManager.instance.Play(rocketSound);
                        
                        // Speed-based, so 350 is units per second toward x = 5000. The id rocket
                        // lets Res kill this tween and the flame pulse together.
                        rocket.DOAnchorPosX(5000,350f)
                            .SetSpeedBased()
                            .SetId(rocket);
                        
                        rocket.transform.GetChild(0).gameObject.SetActive(true);
                        rocket.transform.GetChild(0).DOScale(1.2f, 0.25f)
                            .SetLoops(-1, LoopType.Yoyo)
                            .SetId(rocket);
                        
                        // Read when the fifth button is pressed, so the orientation at that moment
                        // decides win or loss.
                        if (isLeft)
                        {
                            this.WaitAndDo(2f, () =>
                            {
                                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                            });
                        }
                        else
                        {
                            this.WaitAndDo(2f, () =>
                            {
                                Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                            });
                        }
                    }
                    
                }
                else
                {
                    Instantiate(GameManager.instance.wrongPrefab, btns[curInd].transform.position, Quaternion.identity, transform);
                    Res();
                }
            });
        }
    }

    private void Res()
    {
        // Kills both rocket-tagged tweens without completing them, so the rocket does not jump to
        // x = 5000 before its position is restored.
        DOTween.Kill(rocket, false);
        rocket.transform.GetChild(0).gameObject.SetActive(false);
        rocket.GetComponent<RectTransform>().anchoredPosition = startPos;

        foreach (var b in btns)
            b.gameObject.SetActive(true);
        
        count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        var o = GameManager.orientation;
        // Acts only on a change, so the blink sound plays once per switch into landscape-left
        // rather than every frame. Each button's child 0 turns to -90 degrees there and back to 0
        // otherwise.
        if (o != DeviceOrientation.LandscapeLeft && isLeft)
        {
            isLeft = false;
            foreach (var bt in btns)
                bt.transform.GetChild(0).localRotation = Quaternion.Euler(0,0,0);
        }
        else if(!isLeft && o == DeviceOrientation.LandscapeLeft)
        {
            isLeft = true;
            AudioManager.instance.Play(blinkSound);
            foreach (var bt in btns)
                bt.transform.GetChild(0).localRotation = Quaternion.Euler(0,0,-90);
        }
    }
}
