/*
 * Kids bob in endless tweens sharing the id "jump" until the draggable yele item hits its target.
 * Then the item locks in place, the level audio stops, bobbing is killed, and all kids move
 * together to their targets over 1.5 seconds while the faces change and sleep is hidden. When the
 * move finishes, the level audio restarts, bobbing resumes and the win prefab appears two seconds
 * later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level210 : MonoBehaviour
{
    public AudioClip slideSoudn;
    public TriggerEmitter yele;
    
    public Image momface;
    public Image dadFqace;
    public Sprite momHappy, dadSad;
    public Transform[] kids;
    public Transform[] kidsTargetPos;
    
    public GameObject sleep;
    
    // Start is called before the first frame update
    void Start()
    {
        foreach (var k in kids)
        {
            // Relative yoyo: each kid rises 25 units from where it stands and returns, with a
            // random 0.4 to 0.6 second half-cycle so the kids bob out of step.
            k.GetComponent<RectTransform>().DOAnchorPosY(25, Random.Range(0.4f, 0.6f))
                .SetLoops(-1, LoopType.Yoyo)
                .SetRelative()
                .SetId("jump")
                .SetEase(Ease.OutSine);
        }
        
        yele.OnTriggerEnter2d.AddListener(coll =>
        {
            AudioManager.PlaySnap();
            yele.GetComponent<DraggableItemV2>().enabled = false;
            yele.transform.position = coll.transform.position;
            GetComponent<AudioSource>().Stop();
            AudioManager.instance.Play(slideSoudn);
            
            // Killed before the move, so the bobbing tweens do not keep changing the kids'
            // positions during the DOMove.
            DOTween.Kill("jump");
            var seq = DOTween.Sequence();
            
            for (int i = 0; i < kids.Length; i++)
            {
                // Join runs every move in parallel. kidsTargetPos is read with the kids index, so
                // it needs at least as many entries.
                seq.Join(kids[i].DOMove(kidsTargetPos[i].position, 1.5f));
            }

            seq.OnComplete(() =>
            {
                GetComponent<AudioSource>().Play();

                this.WaitAndDo(2f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });

                foreach (var k in kids)
                {
                    // Starts again from the new position, so the kids now bob around their target
                    // spots.
                    k.GetComponent<RectTransform>().DOAnchorPosY(25, Random.Range(0.4f, 0.6f))
                        .SetLoops(-1, LoopType.Yoyo)
                        .SetRelative()
                        .SetId("jump")
                        .SetEase(Ease.OutSine);
                }
            });
            
            momface.sprite = momHappy;
            dadFqace.sprite = dadSad;
            
            sleep.SetActive(false);
        });
    }
}
