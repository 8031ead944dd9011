/*
 * A jump button drops the girl toward a target at constant speed, scaling and rotating her over
 * the same duration. On landing, if both hold buttons are pressed at that moment, she bounces up
 * along a curve, is replaced by the happy image and the level is won. Otherwise the net is swapped
 * for its torn pieces, she falls on to the fail point and Res(0) is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level327 : LevelBase
{
    public AudioClip jumpAudio;
    public AudioClip successAudio;
    public AudioClip failAudio;
    public AudioClip screamAudio;
    public AnimationCurve curve;
    public Button jumpBtn;
    public ButtonExtended btn1;
    public ButtonExtended btn2;
    public RectTransform girl;
    public float girlTargetScale=1.2f;
    public float girlFallSpeed = 200;
    public RectTransform girlTargetPos;
    public RectTransform girlTargetPosFail;
    public GameObject net;
    public GameObject[] net2;
    public GameObject girlHappy;

    private void Start()
    {
        screamAudio.Play();

        jumpBtn.onClick.AddListener(() =>
        {
            jumpAudio.Play();
            jumpBtn.interactable = false;
            girl.SetAsLastSibling();
            // The duration is distance over speed. For example, 600 units at 200 gives 3 seconds,
            // which matches the speed-based move below.
            girl.DOScale(girlTargetScale, Vector2.Distance(girl.anchoredPosition, girlTargetPos.anchoredPosition) / girlFallSpeed);

            girl.DORotate(new Vector3(0, 0, -90), Vector2.Distance(girl.anchoredPosition, girlTargetPos.anchoredPosition) / girlFallSpeed);
            // SetSpeedBased makes girlFallSpeed a speed in units per second rather than a
            // duration.
            girl.DOAnchorPos(girlTargetPos.anchoredPosition, girlFallSpeed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
            {
                // The buttons are read only at the instant the fall completes, so both must be
                // held then.
                if (btn1.isPressing && btn2.isPressing)
                {
                    successAudio.Play();
                    // This is a relative tween shaped by the curve, moving her along the curve's
                    // profile with a 100-unit offset over 2 seconds.
                    girl.DOAnchorPosY(100, 2f).SetEase(curve).SetRelative(true).OnComplete(() =>
                    {
                       
                        girl.gameObject.ReplaceWith(girlHappy);
                        GameManager.WinGame(transform, 1f);
                    });
                }
                else
                {
                    failAudio.Play();
                    net.gameObject.SetActive(false);
                    foreach (var n in net2)
                    {
                        n.SetActive(true);
                    }
                    // The second net piece goes to the last sibling, drawn above the girl, who was
                    // moved to the front at the jump.
                    net2[1].transform.SetAsLastSibling();

                    girl.DOAnchorPos(girlTargetPosFail.anchoredPosition, girlFallSpeed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Res(0);
                    });
                }
            });
        });
    }


}
