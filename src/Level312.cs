/*
 * Runs a ghost-catching level where the dayi button toggles between a normal view, with draggable
 * jars (kaps), and a ghost view, where the jars fade out and the ghosts show. The ghost and
 * inner-bob tweens loop from Start with ids set to the ghost transforms. Jar triggers record in
 * touches which Enemy overlaps each jar. Halfway through every toggle, each open jar with a
 * recorded Enemy captures it, and the fourth capture wins.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level312 : MonoBehaviour
{
    public float transitionDur = 1;
    public AudioClip catchSound;
    public float ghostSpeed = 150;
    public Image bg;
    public Button dayi;

    public RectTransform[] ghosts;
    public Image[] ghostInners;
    public RectTransform[] ghostEndPoses;

    public Image[] kaps;
    public Sprite kapClosed;
    public Transform[] touches;

    bool isGhostState;

    int count;

    private void Start() 
    {
        // Sized to kaps, which replaces any inspector value; slot i holds the latest Enemy inside
        // jar i.
        touches = new Transform[kaps.Length];
        for (int i = 0; i < ghosts.Length; i++)
        {
            // Speed-based, so ghostSpeed is units per second: a 300-unit path at 150 takes 2 s
            // each way. The id is the ghost's transform, which DOTween.Kill uses on capture.
            ghosts[i].GetComponent<RectTransform>().DOAnchorPos(ghostEndPoses[i].anchoredPosition,ghostSpeed).SetSpeedBased(true).SetId(ghosts[i].transform).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
        }
        foreach (var ghostInner in ghostInners)
        {
            // Bobs 25 units up from the current spot and back. The random 0 to 1 s delay keeps the
            // bobs out of step. The id is the parent transform, so killing that transform also
            // stops this bob.
            ghostInner.GetComponent<RectTransform>().DOAnchorPosY(25,1).SetRelative(true).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear).SetId(ghostInner.transform.parent.transform).SetDelay(Random.value);
        }
        dayi.onClick.AddListener(()=>
        {
            dayi.interactable = false;
            if(isGhostState)
            {
                isGhostState = false;
                bg.DOColor(new Color(1,1,1,0),transitionDur);
                foreach (var k in kaps)
                {
                    k.GetComponent<DraggableItemV2>().enabled = true;
                    k.DOColor(new Color(1,1,1,1),transitionDur);
                }
                foreach (var inner in ghostInners)
                {
                    inner.DOColor(new Color(1,1,1,0),transitionDur).SetId(inner.transform.parent.transform);
                }
            }
            else
            {
                GetComponent<AudioSource>().Stop();
                GetComponent<AudioSource>().Play();
                isGhostState = true;
                bg.DOColor(new Color(1,1,1,1),transitionDur);
                foreach (var k in kaps)
                {
                    // Forces any jar being dragged to drop before drag is disabled while the jars
                    // are hidden.
                    k.GetComponent<DraggableItemV2>().OnPointerUp(null);
                    k.GetComponent<DraggableItemV2>().enabled = false;
                    k.DOColor(new Color(1,1,1,0),transitionDur);
                }
                foreach (var inner in ghostInners)
                {
                    inner.DOColor(new Color(1,1,1,1),transitionDur);
                }
            }
            this.WaitAndDo(transitionDur,()=>
            {
                dayi.interactable = true;
            });
            // Captures run halfway through the toggle in both directions, entering and leaving the
            // ghost view.
            this.WaitAndDo(transitionDur/2,()=>
            {
                for (int i = 0; i < kaps.Length; i++)
                {
                    if(kaps[i].sprite != kapClosed && touches[i] != null)
                    {
                        int curInd = i;
                        // A ghost touching several jars is caught by the first one only.
                        for (int j = i + 1; j < kaps.Length; j++) if (touches[j] == touches[i]) touches[j] = null;
                        // Stops every tween whose id is this transform, which includes the path
                        // tween set in Start when it is a ghost.
                        DOTween.Kill(touches[i]);
                        // Sets this transform's own Image fully opaque before it shrinks into the
                        // jar.
                        touches[i].GetComponent<Image>().color = Color.white;
                        AudioManager.instance.Play(catchSound);
                        // The jar's first child marks the point the captured Enemy flies to.
                        touches[i].DOMove(kaps[i].transform.GetChild(0).position,0.5f);
                        touches[i].DOScale(0,0.5f).OnComplete(()=>
                        {
                            kaps[curInd].sprite = kapClosed;
                            kaps[curInd].SetNativeSize();
                            count++;
                            // count rises only when a jar closes, and closed jars are skipped
                            // above, so each jar scores at most once.
                            if(count == 4)
                            {
                                Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
                            }
                        });
                    }
                }
            });

        });

        for (int i = 0; i < kaps.Length; i++)
        {
            Image k = kaps[i];
            int curInd = i;
            k.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll)=>
            {
                if(coll.CompareTag("Enemy"))
                {
                    touches[curInd] = coll.transform;
                }
            });

            k.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((coll) =>
            {
                if(coll.CompareTag("Enemy"))
                {
                    // Any Enemy leaving clears the slot, even if another one still overlaps the
                    // jar.
                    touches[curInd] = null;
                }
            });
        }
    }
}
