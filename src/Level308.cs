/*
 * Runs a cups-and-table level: an intro animation plays, then the player either drags the table
 * far enough sideways or taps cups. Init locks all input, recentres the table, replays the
 * animation and resets the tally, and AnimDone unlocks the cups and the table drag. When buruned
 * is false, a cup press shows the wrong marker and restarts through Init once that marker is
 * destroyed. When buruned is true, three presses win. Update wins as soon as the table passes
 * masaPosMax, whichever way the cups went.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level308 : MonoBehaviour
{
    public RectTransform masa;
    public AudioClip bardakSound;
    public ButtonExtended[] bardaks;

    Animator anim;
    bool buruned;
    /// <summary>
    /// Reset by Init, so a wrong press restarts the three-press tally.
    /// </summary>
    public int count;
    /// <summary>
    /// A half-width in anchored units: with 550, an x of -560 or 560 wins, while exactly 550 does
    /// not.
    /// </summary>
    public float masaPosMax = 550;

    /// <summary>
    /// Guards both win paths, so Update and the third press cannot both call the win.
    /// </summary>
    bool over;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        Init();
        foreach (var bardak in bardaks)
        {
            bardak.onPress.AddListener(() =>
            {
                // Table drag stays off after any press; only Init followed by AnimDone turns it
                // back on.
                masa.GetComponent<DraggableItemV2>().Disable();

                count++;
                if (!buruned)
                {
                    foreach (var item in bardaks)
                    {
                        item.interactable = false;
                    }
                }
                else
                {
                    bardak.interactable = false;
                }
                anim.enabled = false;

                AudioManager.instance.Play(bardakSound);
                bardak.GetComponent<RectTransform>().DOAnchorPosY(13,0.5f).OnComplete(()=>{
                    this.WaitAndDo(0.5f,()=>{
                        if(!buruned)
                        {
                            Instantiate(GameManager.instance.wrongPrefab,transform).OnDestroyed(
                                ()=>
                                {
                                    Init();
                                }
                            );
                        }
                        else
                        {
                            // Wins on exactly the third press, 1.5 s after it: a 0.5 s lift, a 0.5
                            // s wait and this further 0.5 s wait.
                            if(buruned && count == 3 && !over)
                            {
                                over = true;
                                this.WaitAndDo(0.5f,()=>{
                                Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
                                });
                            }
                        }
                    });
                });

            });
        }
    }

    void Init()
    {
        foreach (var item in bardaks)
        {
            item.interactable = false;
        }
        masa.GetComponent<DraggableItemV2>().Disable();
        masa.anchoredPosition = new Vector2(0, masa.anchoredPosition.y);
        anim.enabled = true;
        anim.Play("anim", -1, 0);
        count = 0;
    }
    public void AnimDone()
    {
        foreach (var item in bardaks)
        {
            item.interactable = true;
        }
        masa.GetComponent<DraggableItemV2>().Enable();
    }
    void Update()
    {
        if(over) return;
        if (masa.anchoredPosition.x < -masaPosMax || masa.anchoredPosition.x > masaPosMax)
        {
            foreach (var item in bardaks)
            {
                item.interactable = false;
            }
            masa.GetComponent<DraggableItemV2>().Disable();
            over = true;
            GameManager.WinGame(transform);
        }
    }
}
