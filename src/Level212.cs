/*
 * Five buttons lead to different outcomes, and canClick lets only one press count until a result
 * finishes. The gift-text button wins at once; btn1 and btn3 play level animations with sounds.
 * btn2 blows up the second box, and the gift box runs Anim4; both lose after 1.5 seconds. Lose
 * shows the wrong prefab and, when it is destroyed, re-enables clicks and returns the animator to
 * idle. Start also hides weeklyButton and shows giftButton.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level212 : MonoBehaviour
{
    public Transform canvas2;
    public AudioClip slideSound, bounceSound, bottomGiftSound;
    
    public ButtonExtended btnGiftText, btn1, btn2, btn3, btnGiftBox;
    public Transform giftBox;
    public Transform giftBoxExp;
    public Animator btn2Exp;
    public GameObject box2, box2Lit;
    
    public GameObject weeklyButton, giftButton;

    /// <summary>
    /// Cleared by every accepted press; only Lose sets it back to true.
    /// </summary>
    private bool canClick = true;
    
    // Start is called before the first frame update
    void Start()
    {
        btnGiftText.onPress.AddListener(() =>
        {
            if (!canClick)
                return;

            // canClick is never restored on the win path, so no button responds afterwards.
            canClick = false;
            
            Instantiate(GameManager.instance.correctPrefab, btnGiftText.transform.position, Quaternion.identity, canvas2).WinOnDestroyed();
        });
        
        btn1.onPress.AddListener(() =>
        {
            if (!canClick)
                return;
            
            AudioManager.instance.Play(slideSound);
            canClick = false;
            // canClick stays false until Lose runs.
            GetComponent<Animator>().Play("anim1");
        });
        
        btn2.onPress.AddListener(() =>
        {
            if (!canClick)
                return;
            
            canClick = false;
            box2.SetActive(false);
            box2Lit.SetActive(false);
            btn2Exp.Play("explosion");
            AudioManager.instance.Play(bottomGiftSound);
                
            this.WaitAndDo(1.5f, () =>
            {
                // The second box is restored before the wrong prefab shows, so the scene is reset
                // for the next try.
                box2.gameObject.SetActive(true);
                box2Lit.gameObject.SetActive(true);
                giftBoxExp.gameObject.SetActive(false);
                   
                Lose();
            });
        });
        
        btn3.onPress.AddListener(() =>
        {
            if (!canClick)
                return;
            
            canClick = false;
            AudioManager.instance.Play(slideSound);
            AudioManager.instance.Play(bounceSound);
            GetComponent<Animator>().Play("anim3");
        });
        
        btnGiftBox.onPress.AddListener(() =>
        {
            if (!canClick)
                return;

            canClick = false;
            AudioManager.instance.Play(bottomGiftSound);
            Anim4();
        });

        weeklyButton.SetActive(false);
        giftButton.SetActive(true);
    }

    /// <summary>
    /// Leaves canClick alone, so after a gift-box press clicks stay blocked until the Lose it
    /// schedules finishes.
    /// </summary>
    public void Anim4()
    {
        giftBox.gameObject.SetActive(false);
        giftBoxExp.gameObject.SetActive(true);
        giftBoxExp.GetChild(0).GetComponent<Animator>().Play("explosion");
        
        this.WaitAndDo(1.5f, () =>
        {
            giftBox.gameObject.SetActive(true);
            giftBoxExp.gameObject.SetActive(false);
            
            Lose();
        });
    }

    public void PlayExp()
    {
        btn2Exp.Play("explosion");
    }

    public void Lose()
    {
        Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
        {
            canClick = true;
            // Returning to idle resets the level animator after anim1 or anim3 has played.
            GetComponent<Animator>().Play("idle");
        });
    }
}
