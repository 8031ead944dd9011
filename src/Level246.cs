/*
 * Two player actions, pressing the window open and swiping the cloche away, each set a flag once
 * their delay or tween has finished. Whichever of the two finishes second finds the other flag
 * already set. That handler then starts the Animator's "anim" state together with the fly sound.
 * PlayEatSound and Win are public entry points that Start does not call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level246 : MonoBehaviour
{
    public AudioClip clocheSound, openWindowSound, flySound, eatSound;

    public ButtonExtended window;
    public Sprite windowOpen;
    private bool isWindowOpen, isClocheOpen;
    public SwipeableItem cloche;
    public Transform clocheEndPos;

    private void Start() {
        window.onPress.AddListener(() => {
            openWindowSound.Play();
            // Turning off interactable makes the press work once. The delayed block below
            // therefore cannot run twice.
            window.interactable = false;
            window.GetComponent<Image>().sprite = windowOpen;
            this.WaitAndDo(0.5f, () => {
                isWindowOpen = true;
                if (isClocheOpen) {
                    GetComponent<Animator>().Play("anim");
                    flySound.Play();
                }
            });
        });

        cloche.onSwiped.AddListener(() => {
            clocheSound.Play();
            cloche.transform.DOMove(clocheEndPos.position, 1);
            // Disabling the SwipeableItem stops a second swipe from starting the move and rotate
            // tweens again.
            cloche.enabled = false;
            cloche.transform.DORotate(new Vector3(0, 0, -33), 1).OnComplete(() => {
                isClocheOpen = true;
                if (isWindowOpen) {
                    GetComponent<Animator>().Play("anim");
                    flySound.Play();
                }
            });
        });
    }

    public void PlayEatSound()
    {
        eatSound.Play();
    }

    public void Win() {
        AutoDestroySelf windowOpenPrefab = Instantiate(GameManager.instance.correctPrefab,
            this.transform);
        windowOpenPrefab.WinOnDestroyed();
    }
}
