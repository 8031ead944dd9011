/*
 * Moves a band back and forth and bobs it up and down forever, mirroring it at each turn. Boxes
 * get physics when dragged, and every box-to-box collision raises a shared counter, while every
 * separation lowers it. One second after each contact, if the counter is six and the kid's
 * anchored y is at least kidY, the level is won. The faces then swap and all boxes are locked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level325 : MonoBehaviour
{
    public float kidY = 100;
    public RectTransform band;
    public RectTransform kid;
    public GameObject[] face1;
    public GameObject[] face2;
    public Rigidbody2D[] boxes;
    public DraggableItemV2[] boxesDI;
    
    public Collider2D[] boxesC;
    public int count;
    public bool over;

    void Start()
    {
        // The target x is the negated start x, so the band swings between x and -x. OnStepComplete
        // fires at each end of the yoyo and flips its horizontal scale to face the new direction.
        band.DOAnchorPosX(-band.anchoredPosition.x, 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
        {
            band.localScale = new Vector3(-band.localScale.x, band.localScale.y); 
        });
        // SetRelative makes the bob rise 50 units above the current y and return, looping forever.
        band.DOAnchorPosY(50f, 1f).SetLoops(-1, LoopType.Yoyo).SetRelative(true);
        boxesDI = new DraggableItemV2[boxes.Length];
        boxesC = new Collider2D[boxes.Length];
        for (int i = 0; i < boxes.Length; i++)
        {
            var curI = i;
            var box = boxes[curI];
            boxesDI[curI] = box.GetComponent<DraggableItemV2>();
            boxesC[curI] = box.GetComponent<Collider2D>();
            var boxRT = box.GetComponent<RectTransform>();
            // When dragging starts, the box's velocity is zeroed and it is made non-kinematic, so
            // gravity and collisions act on it from then on.
            boxesDI[curI].DragStartedEvent.AddListenerOnce(() =>
            {
                box.velocity = Vector2.zero;
                box.isKinematic = false;
            });
            boxesDI[i].DragEndedEvent.AddListenerOnce(() =>
            {
            });
            boxes[curI].GetComponent<TriggerEmitter>().OnCollisionEnter2d.AddListener((Collision2D coll) =>
            {
                if (coll.collider.name.Contains("box"))
                {
                    var coll2RT = coll.collider.GetComponent<RectTransform>();
                    // The snap sound plays only for a landing on top: more than 75 units higher
                    // and less than 100 units apart horizontally, for example 180 above and 40
                    // across.
                    if (boxRT.anchoredPosition.y > coll2RT.anchoredPosition.y + 75 &&
                        Mathf.Abs(boxRT.anchoredPosition.x - coll2RT.anchoredPosition.x) < 100
                    )
                    {
                        AudioManager.PlaySnap();
                    }
                    // The count rises for every box contact, not just stacked ones. Because every
                    // box has this handler, one contact between two boxes can be counted from each
                    // side.
                    count++;
                    this.WaitAndDo(1f, () =>
                    {
                        // The one-second wait lets the pile settle. The over flag keeps pending
                        // checks from running the win twice.
                        if (over)
                        {
                            return;
                        }
                        if (count == 6 && kid.anchoredPosition.y >= kidY)
                        {
                            over = true;
                            GameManager.WinGame(transform, 0);
                            foreach (var f in face1)
                            {
                                f.SetActive(false);
                            }
                            foreach (var f in face2)
                            {
                                f.SetActive(true);
                            }
                            foreach (var boxDI in boxesDI)
                            {
                                boxDI.Disable();
                            }
                        }
                    });
                }
            });
            boxes[i].GetComponent<TriggerEmitter>().OnCollisionExit2d.AddListener((Collision2D coll) =>
            {
                if (coll.collider.name.Contains("box"))
                {
                    count--;
                }
            });
        }


    }



}
