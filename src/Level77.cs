/*
 * Runs a memory match followed by a drag gesture. A clicked card shows the sprite at its own index
 * in sprites. The second pick locks every card, and a second later a matching pair is hidden with
 * the paired sound while a mismatch flips back with flipOff. When pairsLeft hits zero, item 4
 * shows its sprite and the split buttons appear. Pressing start and entering end while still held
 * swaps itemsRoot for splitted and wins 1.5 seconds later.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level77 : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip flipOn, flipOff, paired;
    public GameObject itemsRoot, splitted;
    public Button[] items;
    public Sprite itemBack;
    public Sprite[] sprites;
    public ButtonExtended splitStartBtn, splitEndBtn;
    bool over, _splitStarted;

    /// <summary>
    /// Viewport position of the press on splitStartBtn; walletHoldVector is the pointer's offset
    /// from it in viewport units.
    /// </summary>
    Vector2 walletStartVec = Vector2.zero;

    Vector2 walletHoldVector
    {
        get
        {
            return (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - walletStartVec;
        }
    }
    bool splitStarted
    {
        get => _splitStarted;
        set
        {
            _splitStarted = value;
            Debug.Log(value ? "Split started" : "Split stopped");
        }
    }
    /// <summary>
    /// firstSelection is -1 while no card of a pair is open, else that card's index; pairsLeft
    /// starts at 4.
    /// </summary>
    int firstSelection = -1, pairsLeft = 4;

    private void Start()
    {
        splitStartBtn.onPress.AddListener(() => {
            splitStarted = true;
            walletStartVec = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        });
        splitStartBtn.onRelease.AddListener(() => {
            splitStarted = false;
        });
        // Counts only while the start press is still held, so the drag must run from start to end.
        splitEndBtn.onEnter.AddListener(() => {
            Debug.Log("splitEndEntered");
            if (!over && splitStarted)
            {
                over = true;
                audioSource.Stop();
                audioSource.clip = flipOn;
                audioSource.Play();
                itemsRoot.SetActive(false);
                splitted.SetActive(true);
                this.WaitAndDo(1.5f, () => {
                    var correct = Instantiate(GameManager.instance.correctPrefab, transform, false);
                    correct.WinOnDestroyed();
                });
            }
        });

        for (int i = 0; i < items.Length; i++)
        {
            // Copied per iteration so each listener keeps its own index.
            int curInd = i;
            var curItem = items[curInd];
            curItem.onClick.AddListener(() => {
                audioSource.Stop();
                audioSource.clip = flipOn;
                audioSource.Play();
                curItem.image.sprite = sprites[curInd];
                curItem.interactable = false;
                if (firstSelection == -1)
                    firstSelection = curInd;
                else
                {
                    // Locked so no third card opens while the pair is shown.
                    LockItems();
                    this.WaitAndDo(1f, () => {
                        // Compares sprite references, so two cards pair when sprites holds the
                        // same asset at both indices.
                        if (sprites[firstSelection] == sprites[curInd])
                        {
                            items[firstSelection].gameObject.SetActive(false);
                            curItem.gameObject.SetActive(false);
                            audioSource.Stop();
                            audioSource.clip = paired;
                            audioSource.Play();
                            pairsLeft--;
                            if (pairsLeft == 0)
                            {
                                items[4].image.sprite = sprites[4];
                                splitStartBtn.gameObject.SetActive(true);
                                splitEndBtn.gameObject.SetActive(true);
                                // Returns before firstSelection resets and cards unlock, so the
                                // board stays locked once all pairs are found.
                                return;
                            }
                        }
                        else
                        {
                            items[firstSelection].image.sprite = curItem.image.sprite = itemBack;
                            audioSource.Stop();
                            audioSource.clip = flipOff;
                            audioSource.Play();
                        }
                        firstSelection = -1;
                        ReleaseItems();
                    });
                }
            });
        }
    }

    private void Update()
    {
        if (over)
            return;
    }

    void LockItems()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].interactable = false;
        }
    }
    void ReleaseItems()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].interactable = true;
        }
    }
}
