/*
 * Pressing the right guy makes him look right for 2 seconds. Pressing Go locks both buttons and
 * plays "anim2" if he is looking right at that moment, otherwise "anim1". The other methods play
 * hit sounds, reorder the guys, restore the buttons, or show the result prefabs, and none of them
 * is called from within this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level260 : MonoBehaviour
{
    public AudioClip blinkSound;
    public AudioClip hitSound1;
    public AudioClip hitSound2;
    public Button btnGo;
    public Transform guyLeft;
    public ButtonExtended guyRight;
    public Sprite guyRightLookingLeftSprite;
    public Sprite guyRightLookingRightSprite;

    Image guyRightImage;
    bool isLookingRight;

    void Start()
    {
        guyRightImage = guyRight.GetComponent<Image>();

        guyRight.onPress.AddListener(() => {
            // Ignored while he is already looking right, so the 2-second timer is never restarted
            // or stacked.
            if (isLookingRight) { return; }
            blinkSound.Play();
            isLookingRight = true;
            guyRightImage.sprite = guyRightLookingRightSprite;
            this.WaitAndDo(2f, () => {
                isLookingRight = false;
                guyRightImage.sprite = guyRightLookingLeftSprite;
            });});

        btnGo.onClick.AddListener(() => {
            btnGo.interactable = false;
            guyRight.interactable = false;
            // The choice is fixed at the moment of the press; later sprite changes do not affect
            // the animation already playing.
            if (isLookingRight)
            {
                GetComponent<Animator>().Play("anim2");
            }
            else
            {
                GetComponent<Animator>().Play("anim1");
            }
        });
    }

    public void Res()
    {
        btnGo.interactable = true;
        guyRight.interactable = true;
    }

    /// <summary>
    /// LateUpdate runs after the Animator has applied the frame, so while isLookingRight holds, any
    /// other sprite set in the meantime is replaced with the looking-right one.
    /// </summary>
    private void LateUpdate()
    {
        if(isLookingRight && guyRightImage.sprite != guyRightLookingRightSprite)
        {
            guyRightImage.sprite = guyRightLookingRightSprite;
        }
    }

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
        // UI draws later siblings on top, so moving one index later puts this guy in front of the
        // sibling that followed him.
        guyLeft.SetSiblingIndex(guyLeft.GetSiblingIndex() + 1);
    }

    public void Guy2Front()
    {
        guyRight.transform.SetSiblingIndex(guyRight.transform.GetSiblingIndex() + 1);
    }

    void Lose()
    {
        Instantiate(GameManager.instance.wrongPrefab, transform);
    }

    void Win()
    {
        var prefab = Instantiate(GameManager.instance.correctPrefab, transform);
        prefab.WinOnDestroyed();
    }
}
