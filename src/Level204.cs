/*
 * Pressing Go plays anim1, or anim2 once the hand has grabbed something. On its first trigger
 * contact, the hand hides the touched object, sets isBigged and shows handBigWait. Go stays
 * disabled after each press until Res re-enables it. The remaining methods play hit sounds, raise
 * a guy in draw order, or spawn the result prefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level204 : MonoBehaviour
{
    public AudioClip hitSound1, hitSound2, snapSound;
    public Button btnGo;
    public TriggerEmitter hand;
    public GameObject handBigWait;
    
    public Transform guyLeft, guyRight;
    
    private bool isBigged;

    // Start is called before the first frame update
    void Start()
    {
        btnGo.onClick.AddListener(() =>
        {
            // Disabled so one press plays one animation until Res runs.
            btnGo.interactable = false;
            if (isBigged)
            {
                handBigWait.SetActive(false);
                GetComponent<Animator>().Play("anim2");
            }
            else
            {
                GetComponent<Animator>().Play("anim1");
            }
        });
        
        hand.OnTriggerEnter2d.AddListener(coll =>
        {
            // Only the first contact counts, and isBigged is never cleared, so anim2 is used for
            // every later press.
            if (isBigged)
                return;
            
            AudioManager.instance.Play(snapSound);
            coll.gameObject.SetActive(false);
            
            isBigged = true;
            handBigWait.SetActive(true);
        });
    }

    public void Res()
    {
        btnGo.interactable = true;
    }

    #region sound

    public void PlayHit1()
    {
        AudioManager.instance.Play(hitSound1);
    }

    public void PlayHit2()
    {
        AudioManager.instance.Play(hitSound2);
    }

    public void Guy1Front()
    {
        // Moving one sibling index later draws this guy over the next sibling in the UI hierarchy.
        guyLeft.SetSiblingIndex(guyLeft.GetSiblingIndex()+1);
    }

    public void Guy2Front()
    {
        guyRight.SetSiblingIndex(guyRight.GetSiblingIndex()+1);
    }

    #endregion

    void Lose()
    {
        Instantiate(GameManager.instance.wrongPrefab, transform);
    }

    void Win()
    {
        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
    }
    
}
