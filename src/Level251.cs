/*
 * Buttons 0 and 3 count as correct only after five or minusFive, in turn, has become the result.
 * Every other press shows the wrong prefab and changes nothing. A drag on five or minusFive that
 * ends under 20 units from its start acts as a press of that item's button. Dragging one number
 * onto the other hides the dragged one. The one left takes finalValue and becomes fixed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level251 : MonoBehaviour
{
    public string finalValue = "0";

    public Button[] btns;
    public DraggableItemV2 five;
    public DraggableItemV2 minusFive;
    private bool isFive, isMinusFive;
    private Vector2[] startPoses = new Vector2[2];

    private void Start() {
        for (int i = 0; i < btns.Length; i++)
        {
            Button btn = btns[i];
            int curInd = i;
            btn.onClick.AddListener(() => {
                // Indices 0 and 3 are fixed to five and minusFive, so btns needs at least four
                // buttons.
                if((curInd==0 && isFive) || (curInd==3 && isMinusFive)) {
                    btn.interactable = false;
                    // correct
                    AutoDestroySelf correct = Instantiate(GameManager.instance.correctPrefab,
                        btn.transform.position, Quaternion.identity, transform);
                    // Only a correct answer disables its button and leads to the win. A wrong
                    // press can be retried.
                    correct.WinOnDestroyed();
                }
                else {
                    // wrong
                    Instantiate(GameManager.instance.wrongPrefab,
                        btn.transform.position, Quaternion.identity, transform);
                }
            });
        }


        five.DragStartedEvent.AddListener(() => {
            startPoses[0] = five.GetComponent<RectTransform>().anchoredPosition;
        });
        five.DragEndedEvent.AddListener(() => {
            // For example, a drag from (0,0) to (12,15) moves about 19.2 units, which is under 20,
            // so it counts as a tap.
            if((five.GetComponent<RectTransform>().anchoredPosition - startPoses[0]).magnitude < 20) {
                btns[0].onClick?.Invoke();
            }
        });

        minusFive.DragStartedEvent.AddListener(() => {
            startPoses[1] = minusFive.GetComponent<RectTransform>().anchoredPosition;
        });
        minusFive.DragEndedEvent.AddListener(() => {
            if((minusFive.GetComponent<RectTransform>().anchoredPosition - startPoses[1]).magnitude < 20) {
                btns[3].onClick?.Invoke();
            }
        });
        // Only five has the trigger. Its dragging flag tells which number moved. If five was
        // dragged onto minusFive, five disappears and minusFive becomes the result. Otherwise
        // minusFive was dropped on five, and five becomes the result.
        five.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) => {
            if(five.dragging) {
                five.gameObject.SetActive(false);
                minusFive.GetComponent<TextMeshProUGUI>().text = finalValue;
                // Removing the raycast target and disabling the drag component locks the result in
                // place. The flag set next lets its button count as correct.
                minusFive.GetComponent<TextMeshProUGUI>().raycastTarget = false;
                minusFive.enabled = false;
                isMinusFive = true;
                AudioManager.PlaySnap();
            }
            else {
                minusFive.gameObject.SetActive(false);
                five.GetComponent<TextMeshProUGUI>().text = finalValue;
                five.GetComponent<TextMeshProUGUI>().raycastTarget = false;
                five.enabled = false;
                isFive = true;
                AudioManager.PlaySnap();
            }
        });
    }
}
