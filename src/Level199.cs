/*
 * Toggles between a normal view, where lids can be dragged, and a ghost view, where floating
 * ghosts appear, by cross-fading colours on each button click. Each lid tracks the Enemy-tagged
 * collider currently inside its trigger. Halfway through every toggle, any open lid with a ghost
 * inside pulls that ghost in, shrinks it away and closes. The touches array, the ghosts' tween ids
 * and the count field tie these handlers together, and four closed lids win the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level199 : MonoBehaviour
{
    public AudioClip catchSound;
    public float transitionDur = 1f;

    public Image bg;

    public Button dayi;

    private bool isGhostState = false;

    public Image[] ghosts;
    public Image[] kaps;
    public Sprite kapClosed;
    public Transform[] touches;

    private int count;

    void Start()
    {
        // Replaces any array set in the Inspector with one empty slot per lid, so its indices line
        // up with kaps.
        touches = new Transform[kaps.Length];
        foreach (Image item in ghosts)
        {
            //Dalgalanma
            item.GetComponent<RectTransform>().DOAnchorPosY(25, 1f).SetLoops(-1, LoopType.Yoyo).SetRelative().SetEase(Ease.InOutQuad).SetId(item.transform).SetDelay(Random.value);
        }
        
        dayi.onClick.AddListener(() => 
        {
            // The button stays locked until the fade finishes, so a new toggle can't start
            // mid-transition.
            dayi.interactable = false;
            if (isGhostState)
            {
                isGhostState = false;
                bg.DOColor(new Color(1, 1, 1, 0), transitionDur);

                foreach (Image item in kaps)
                {
                    item.GetComponent<DraggableItemV2>().enabled = true;
                    item.DOColor(new Color(1, 1, 1, 1), transitionDur);
                }

                foreach (Image item in ghosts)
                {
                    item.DOColor(new Color(1, 1, 1, 0), transitionDur);
                }
            }
            else
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();

                isGhostState = true;
                bg.DOColor(new Color(1f, 1f, 1f, 1f), transitionDur);

                foreach (Image item in kaps)
                {
                    // Any active drag is released before disabling it, so a lid doesn't stay
                    // attached to the pointer while it is hidden.
                    item.GetComponent<DraggableItemV2>().OnPointerUp(null);
                    item.GetComponent<DraggableItemV2>().enabled = false;
                    item.DOColor(new Color(1, 1, 1, 0), transitionDur);
                }

                foreach (Image item in ghosts)
                {
                    item.DOColor(new Color(1, 1, 1, 1), transitionDur);
                }
            }


            this.WaitAndDo(transitionDur, () => 
            {
                dayi.interactable = true;
            });

            // The catch check runs halfway through either direction of the toggle and reads
            // touches as it stands at that moment.
            this.WaitAndDo(transitionDur / 2, () =>
            {
                for (int i = 0; i < kaps.Length; i++)
                {
                    // A closed lid is skipped, so each lid can add to the count only once.
                    if (kaps[i].sprite != kapClosed)
                    {
                        if (touches[i] != null)
                        {
                            // Copies i for the completion callback, which runs after the loop has
                            // finished.
                            int curInd = i;
                            // The bobbing tween is stopped first so it doesn't fight the move and
                            // scale tweens below.
                            DOTween.Kill(touches[i]);

                            AudioManager.instance.Play(catchSound);

                            touches[i].DOMove(kaps[i].transform.GetChild(0).position, 0.5f);
                            touches[i].DOScale(0f, 0.5f).OnComplete(() => 
                            {
                                kaps[curInd].sprite = kapClosed;
                                kaps[curInd].SetNativeSize();
                                count++;
                                if (count == 4)
                                {
                                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                                }
                            });
                        }
                    }
                }
            });
        });

        for (int i = 0; i < kaps.Length; i++)
        {
            Image kap = kaps[i];
            int curInd = i;
            kap.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((Collider2D coll) => 
            {
                if (coll.CompareTag("Enemy"))
                {
                    // A later Enemy entering replaces the stored one. Any Enemy leaving clears the
                    // slot, even if it isn't the one stored.
                    touches[curInd] = coll.transform;
                }
            });

            kap.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Enemy"))
                {
                    touches[curInd] = null;
                }
            });
        }
    }
}
