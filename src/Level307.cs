/*
 * Runs a puzzle where the cat must be dropped into an open cannon and then struck by lightning
 * from the cloud. Hay leaving the cannon trigger opens the cannon and hay entering it closes it.
 * The cat trigger loads the cat only while the cannon is open. Each cloud hit on cloud1 while the
 * cannon is open starts a timed zap that either wins or leaves smoke. The cannon's Image sprite
 * acts as the shared loaded flag that the zap reads.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level307 : MonoBehaviour
{
    public AudioClip jumpAudio;
    public AudioClip explodeAudio;
    public AudioClip lightningAudio;
    public TriggerEmitter cat;
    public TriggerEmitter cloud;
    public GameObject zap1;
    public GameObject zap2;
    public TriggerEmitter cannon;
    public Sprite cannonWithCat;
    /// <summary>
    /// True while the hay is out of the cannon trigger; the cannon exit listener sets it and the
    /// enter listener clears it.
    /// </summary>
    public bool isCannonOpen;
    public bool canCloudTouch = true;
    public Transform smokePos;
    public GameObject smokePrefab;
    public GameObject exp;
    // Start is called before the first frame update
    void Start()
    {
        cat.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (!isCannonOpen) return;

            if (coll.name == "catTrig")
            {
                cat.gameObject.SetActive(false);
                cat.GetComponent<DraggableItemV2>().Disable();
                cat.enabled = false;

                AudioManager.PlaySnap();
                // The sprite swap is the only record that the cat is loaded; the zap callback
                // later compares the sprite against cannonWithCat.
                cannon.GetComponent<Image>().sprite = cannonWithCat;
            }

        });
        cannon.OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.name == "hay")
            {
                isCannonOpen = true;
            }
        });
        cannon.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.name == "hay")
            {
                isCannonOpen = false;
            }
        });

        cloud.OnCollisionEnter2d.AddListener((coll) =>
       {
           // canCloudTouch blocks repeat hits until the 1-second push to x = -150 finishes and
           // drag is restored.
           if (coll.collider.name == "cloud1" && canCloudTouch)
           {
               canCloudTouch = false;
               cloud.GetComponent<DraggableItemV2>().Disable();
               cloud.GetComponent<RectTransform>().DOAnchorPosX(-150, 1f).OnComplete(() =>
               {
                   canCloudTouch = true;
                   cloud.GetComponent<DraggableItemV2>().Enable();
               });
               // The open state is read once, at the moment of the hit; closing the cannon during
               // the 0.4-second zap does not stop the zap.
               if (isCannonOpen)
               {
                   lightningAudio.Play();
                   zap1.SetActive(true);

                   this.WaitAndDo(0.2f, () =>
                   {
                       zap1.gameObject.ReplaceWith(zap2);
                       this.WaitAndDo(0.2f, () =>
                             {
                                 zap2.gameObject.SetActive(false);
                                 // Checked 0.4 s after the hit, after two 0.2 s waits.
                                 if (cannon.GetComponent<Image>().sprite == cannonWithCat)
                                 {
                                     explodeAudio.Play();
                                     exp.SetActive(true);
                                     GetComponent<Animator>().enabled = true;
                                     jumpAudio.Play();
                                     GameManager.WinGame(transform, 2f);
                                 }
                                 else
                                 {
                                     explodeAudio.Play();
                                     // A miss spawns smoke parented to this level at 0.6 scale.
                                     Instantiate(smokePrefab, smokePos.position, Quaternion.identity, transform).transform.localScale = Vector3.one * 0.6f;
                                 }
                             });
                   });
               }
           }
       });
    }
}
