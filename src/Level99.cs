/*
 * Three mum objects share one set of flags and a single count through identical trigger handlers.
 * The first contact tagged "Player" swaps kibrit to kibirOff and lights the touched mum, and
 * contacts tagged "Enemy" light any unlit mum. Each lighting swaps that mum to mumYanan, makes it
 * draggable and adds one to count. When an Enemy lighting brings count to exactly 2, the level
 * stops taking input, sends all three mums back and spawns the win prefab a second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level99 : MonoBehaviour {
    public Image kibrit;
    public Sprite kibirOff;
    public TriggerEmitter mum1;
    public TriggerEmitter mum2;
    public TriggerEmitter mum3;
    public Sprite mumYanan;

    /// <summary>
    /// Set by the first Player contact and never cleared, so the Player branch can light at most
    /// one mum.
    /// </summary>
    bool isKibritOff;
    int count;
    bool isMum1On;
    bool isMum2On;
    bool isMum3On;

    /// <summary>
    /// Once true, every trigger handler returns at once, so contacts during the return tweens
    /// change nothing.
    /// </summary>
    bool over;

    /// <summary>
    /// Filled in Start before any drag, these are the positions each mum returns to once the level
    /// is over.
    /// </summary>
    Vector2 mum1StartPos = Vector2.zero;
    Vector2 mum2StartPos = Vector2.zero;
    Vector2 mum3StartPos = Vector2.zero;

    private void Start() {
        mum1StartPos = mum1.transform.position;
        mum2StartPos = mum2.transform.position;
        mum3StartPos = mum3.transform.position;
        mum1.OnTriggerEnter2d.AddListener(coll => {
            if (over) {
                return;
            }
            // The Player branch never tests count; only the Enemy branch below checks for the win.
            if (coll.CompareTag("Player") && !isKibritOff && !isMum1On) {
                isKibritOff = true;
                kibrit.sprite = kibirOff;

                mum1.GetComponent<Image>().sprite = mumYanan;
                mum1.GetComponent<DraggableItemV2>().enabled = true;

                isMum1On = true;
                count++;
            } else if (coll.CompareTag("Enemy") && !isMum1On) {
                mum1.GetComponent<Image>().sprite = mumYanan;
                mum1.GetComponent<DraggableItemV2>().enabled = true;
                isMum1On = true;
                count++;

                // Example: Player lights mum1 (count 1), then an Enemy contact on mum2 brings
                // count to 2 and ends the level. If an Enemy lighting comes first, the Player
                // lighting brings count to 2 with no check, and a later Enemy lighting gives 3,
                // which this equality does not match.
                if (count == 2) {
                    over = true;
                    mum1.GetComponent<DraggableItemV2>().enabled = false;
                    // Dragging is disabled before the 0.5 s tweens so no mum can be pulled away
                    // mid-return; the win prefab follows 1 s later through WaitAndDo, after the
                    // tweens end.
                    mum1.transform.DOMove(mum1StartPos, 0.5f);
                    mum2.GetComponent<DraggableItemV2>().enabled = false;
                    mum2.transform.DOMove(mum2StartPos, 0.5f);
                    mum3.GetComponent<DraggableItemV2>().enabled = false;
                    mum3.transform.DOMove(mum3StartPos, 0.5f);
                    this.WaitAndDo(1f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                }
            }
        });

        // Same steps as mum1's handler, using mum2 and its own flag.
        mum2.OnTriggerEnter2d.AddListener(coll => {
            if (over) {
                return;
            }
            if (coll.CompareTag("Player") && !isKibritOff && !isMum2On) {
                isKibritOff = true;
                kibrit.sprite = kibirOff;

                mum2.GetComponent<Image>().sprite = mumYanan;
                mum2.GetComponent<DraggableItemV2>().enabled = true;

                isMum2On = true;
                count++;
            } else if (coll.CompareTag("Enemy") && !isMum2On) {
                mum2.GetComponent<Image>().sprite = mumYanan;
                mum2.GetComponent<DraggableItemV2>().enabled = true;
                isMum2On = true;
                count++;

                if (count == 2) {
                    over = true;
                    mum1.GetComponent<DraggableItemV2>().enabled = false;
                    mum1.transform.DOMove(mum1StartPos, 0.5f);
                    mum2.GetComponent<DraggableItemV2>().enabled = false;
                    mum2.transform.DOMove(mum2StartPos, 0.5f);
                    mum3.GetComponent<DraggableItemV2>().enabled = false;
                    mum3.transform.DOMove(mum3StartPos, 0.5f);
                    this.WaitAndDo(1f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                }
            }
        });

        // Same steps as mum1's handler, using mum3 and its own flag.
        mum3.OnTriggerEnter2d.AddListener(coll => {
            if (over) {
                return;
            }
            if (coll.CompareTag("Player") && !isKibritOff && !isMum3On) {
                isKibritOff = true;
                kibrit.sprite = kibirOff;

                mum3.GetComponent<Image>().sprite = mumYanan;
                mum3.GetComponent<DraggableItemV2>().enabled = true;

                isMum3On = true;
                count++;
            } else if (coll.CompareTag("Enemy") && !isMum3On) {
                mum3.GetComponent<Image>().sprite = mumYanan;
                mum3.GetComponent<DraggableItemV2>().enabled = true;
                isMum3On = true;
                count++;

                if (count == 2) {
                    over = true;
                    mum1.GetComponent<DraggableItemV2>().enabled = false;
                    mum1.transform.DOMove(mum1StartPos, 0.5f);
                    mum2.GetComponent<DraggableItemV2>().enabled = false;
                    mum2.transform.DOMove(mum2StartPos, 0.5f);
                    mum3.GetComponent<DraggableItemV2>().enabled = false;
                    mum3.transform.DOMove(mum3StartPos, 0.5f);
                    this.WaitAndDo(1f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                }
            }
        });
    }
}
