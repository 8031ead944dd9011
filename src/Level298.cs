/*
 * Runs a wake-up puzzle where dragging two eye buttons upward shrinks two eyelid images. Each
 * LateUpdate copies each button's negated y position into its lid's height. It plays an opening
 * sound once per lid when that lid drops under 70. When both lids are under 20, it stops the
 * looping AudioSource, hides sllePFX and both lids, and spawns the correct prefab. Releasing a
 * button while the eyes are not both open snaps it back and re-arms its opening sound, and the
 * over flag lets the win run only once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level298 : MonoBehaviour
{
    public AudioClip wakeUpAudio;
    public AudioClip eyeOpenAudio;
    public AudioClip eyeCloseAudio;
    public GameObject sllePFX;
    /// <summary>
    /// Reads lid heights written in LateUpdate, so drag-end handlers see last frame's values; a lid
    /// counts as open under 20, meaning its button sits above y = -20.
    /// </summary>
    bool isBothOpen => eyeLidLeft.sizeDelta.y < 20f && eyeLidR.sizeDelta.y < 20f;
    public RectTransform eyeLidLeft;
    public RectTransform eyeBtnLeft;
    Vector2 btnLPos;
    public RectTransform eyeLidR;
    public RectTransform eyeBtnR;
    Vector2 btnRPos;
    bool over;
    void Start()
    {
        // Start positions are saved so that a drag ending with the eyes not both open can snap
        // each button back.
        btnLPos = eyeBtnLeft.anchoredPosition;
        btnRPos = eyeBtnR.anchoredPosition;

        eyeBtnLeft.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(
            () =>
            {
                if (over)
                    return;

                if (isBothOpen)
                {
                    GetComponent<AudioSource>().Stop();
                    wakeUpAudio.Play();
                    sllePFX.SetActive(false);
                    over = true;
                    eyeLidLeft.gameObject.SetActive(false);
                    eyeLidR.gameObject.SetActive(false);

                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
                else
                {
                    // A button above -70 means its lid was under 70, the opening threshold, so the
                    // closing sound pairs with an earlier opening one; a button released at y =
                    // -50 plays it, one at -90 does not.
                    if (eyeBtnLeft.anchoredPosition.y > -70f)
                        eyeCloseAudio.Play();

                    eyeBtnLeft.anchoredPosition = btnLPos;
                    // Re-arms the flag so that lifting this lid again plays the opening sound
                    // again.
                    audioPlayedL = false;
                }
            });

        eyeBtnR.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(
            () =>
            {
                if (over)
                    return;

                if (isBothOpen)
                {
                    GetComponent<AudioSource>().Stop();
                    wakeUpAudio.Play();
                    sllePFX.SetActive(false);
                    over = true;
                    eyeLidLeft.gameObject.SetActive(false);
                    eyeLidR.gameObject.SetActive(false);

                    // Unlike the left handler and LateUpdate, this handler spawns the correct
                    // prefab only through WaitAndDo with 1.5.
                    this.WaitAndDo(1.5f, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }
                else
                {
                    if (eyeBtnR.anchoredPosition.y > -70f)
                        eyeCloseAudio.Play();

                    eyeBtnR.anchoredPosition = btnRPos;
                    audioPlayedR = false;
                }
            });
    }

    bool audioPlayedL;
    bool audioPlayedR;
    void LateUpdate()
    {
        if (over)
            return;

        // Lid height is the button's y negated: a button at y = -120 gives a lid 120 tall, and
        // dragging it up to -15 gives a lid 15 tall.
        eyeLidLeft.sizeDelta = new Vector2(eyeLidLeft.sizeDelta.x, -eyeBtnLeft.anchoredPosition.y);
        eyeLidR.sizeDelta = new Vector2(eyeLidR.sizeDelta.x, -eyeBtnR.anchoredPosition.y);

        // The flag limits the sound to one play per opening until a drag end resets it.
        if (!audioPlayedL && eyeLidLeft.sizeDelta.y < 70f)
        {
            eyeOpenAudio.Play();
            audioPlayedL = true;
        }
        if (!audioPlayedR && eyeLidR.sizeDelta.y < 70f)
        {
            eyeOpenAudio.Play();
            audioPlayedR = true;
        }

        if (isBothOpen)
        {
            GetComponent<AudioSource>().Stop();
            wakeUpAudio.Play();
            sllePFX.SetActive(false);
            over = true;
            eyeLidLeft.gameObject.SetActive(false);
            eyeLidR.gameObject.SetActive(false);

            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        }
    }
}
