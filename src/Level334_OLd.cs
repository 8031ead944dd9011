/*
 * Lets the player swipe off arms. Each arm reacts to its first swipe only: it slides by dist along
 * its transform's right direction while its first child's image fades over dur seconds. When the
 * running count reaches six, the completion of that last slide shrinks and fades the body and wins
 * the game.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level334_OLd : MonoBehaviour
{
    public AudioClip armRipOffAudio;
    public AudioClip dieAudio;
    public Image body;
    public Sprite scaredSprite;
    public float dist = 150;
    public float dur = 1;
    public SwipeableItem[] arms;
    public int count = 0;

    // Use this for initialization
    void Start()
    {
        foreach (var arm in arms)
        {
            arm.onSwiped.AddListenerOnce(() =>
            {
                ExtensionMethods.Play(armRipOffAudio);
                count++;
                var anim = arm.GetComponent<RectTransform>()
                    .DOAnchorPos(arm.transform.right * dist, dur)
                    .SetRelative();
                arm.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), dur);
                if (count == 6)
                {
                    anim.OnComplete(() =>
                    {
                        ExtensionMethods.Play(dieAudio);
                        body.sprite = scaredSprite;
                        body.transform.DOScale(0, dur * 2).SetEase(Ease.InBack);
                        body.DOColor(new Color(1, 1, 1, 0), dur * 2).SetEase(Ease.InQuint);
                        // With dur at 1, the body takes two seconds to vanish and the win is
                        // scheduled three seconds after that tween begins.
                        GameManager.WinGame(transform, dur * 2 + 1f);
                    });
                }
            });
        }
    }
}
