/*
 * Bobs each microbe up and down and checks the draggable antidote against viruses named virus1 to
 * virus4, which must be touched in that order. Each correct touch shrinks the virus away, grows
 * the antidote a step and advances count; the fourth touch wins once its growth ends. Touching a
 * later virus too early moves the antidote onto it while shrinking it to nothing and shows the
 * wrong prefab. Res restores the starting state when that prefab is destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class Level335 : MonoBehaviour
{
    public AudioClip eatAudio;
    public RectTransform[] microbes;
    /// <summary>
    /// Number of viruses eaten in the current attempt; it decides which virus may be eaten next.
    /// </summary>
    private int count;
    public TriggerEmitter antidote;
    /// <summary>
    /// Index i marks virus(i+1) as eaten; a touch on an eaten virus matches no branch and does
    /// nothing.
    /// </summary>
    bool[] dead = new bool[4];
    Vector2 antidotePos;
    // Use this for initialization
    void Start()
    {
        antidotePos = antidote.GetComponent<RectTransform>().anchoredPosition;
        foreach (var microbe in microbes)
        {
            // Relative yoyo: 25 units up over one second and back, forever; the random delay of up
            // to a second keeps the microbes out of step.
            microbe.DOAnchorPosY(25, 1).SetLoops(-1, LoopType.Yoyo)
                .SetRelative()
                .SetEase(Ease.InOutQuad)
                .SetId(microbe.transform).SetDelay(Random.value);
        }

        antidote.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // virus1 has no count check and is eaten whenever it has not been eaten yet.
            if (coll.name == "virus1" && !dead[0])
            {
                count++;
                dead[0] = true;
                ExtensionMethods.Play(eatAudio);
                coll.transform.DOScale(0, 0.5f).SetEase(Ease.InBack);
                antidote.transform.DOScale(0.7f, 0.7f).SetEase(Ease.OutBack);
            }
            else if (coll.name == "virus2" && !dead[1])
            {
                // Example: touching virus2 before virus1 leaves count at 0, not 1, so this failure
                // path runs.
                if (count != 1)
                {
                    antidote.GetComponent<DraggableItemV2>().Disable();
                    antidote.transform.DOMove(coll.transform.position, 1);
                    antidote.transform.DOScale(0, 1)
                        .OnComplete(() =>
                        {
                            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                        });
                    return;
                }
                count++;
                dead[1] = true;
                coll.transform.DOScale(0, 0.5f).SetEase(Ease.InBack);
                // The antidote scale steps through 0.7, 1, 1.3 and 1.6 as viruses 1 to 4 are
                // eaten.
                antidote.transform.DOScale(1, 1f).SetEase(Ease.OutBack);
                ExtensionMethods.Play(eatAudio);
            }
            else if (coll.name == "virus3" && !dead[2])
            {
                if (count != 2)
                {
                    antidote.GetComponent<DraggableItemV2>().Disable();
                    antidote.transform.DOMove(coll.transform.position, 1);
                    antidote.transform.DOScale(0, 1)
                        .OnComplete(() =>
                        {
                            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                        });
                    return;
                }
                count++;
                dead[2] = true;
                coll.transform.DOScale(0, 0.5f).SetEase(Ease.InBack);
                antidote.transform.DOScale(1.3f, 1f).SetEase(Ease.OutBack);
                ExtensionMethods.Play(eatAudio);
            }
            else if (coll.name == "virus4" && !dead[3])
            {
                if (count != 3)
                {
                    antidote.GetComponent<DraggableItemV2>().Disable();
                    antidote.transform.DOMove(coll.transform.position, 1);
                    antidote.transform.DOScale(0, 1)
                        .OnComplete(() =>
                        {
                            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                        });
                    return;
                }
                count++;
                dead[3] = true;
                coll.transform.DOScale(0, 0.5f).SetEase(Ease.InBack);
                antidote.transform.DOScale(1.6f, 1f).SetEase(Ease.OutBack)
                    .OnComplete(() =>
                    {
                        GameManager.WinGame(transform, 1f);
                    });
                ExtensionMethods.Play(eatAudio);
            }
        });
    }
    
    void Res()
    {
        // Resets everything an attempt changed: antidote scale, drag, position, the eaten flags,
        // microbe scales and count; the bob tweens keep running.
        antidote.transform.localScale = Vector3.one * 0.4f;
        antidote.GetComponent<DraggableItemV2>().Enable();
        antidote.GetComponent<RectTransform>().anchoredPosition = antidotePos;
        for (int i = 0; i < dead.Length; i++)
        {
            dead[i] = false;
        }
        foreach (var microbe in microbes)
        {
            microbe.transform.localScale = Vector3.one;
        }
        count = 0;
    }
}
