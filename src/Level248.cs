/*
 * The nut's trigger swaps the nut for the squirrel. Each button press marks that button with a
 * star and adds to a counter. The level is won when the counter reaches the number of buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level248 : MonoBehaviour
{
    public ButtonExtended[] btns;
    public TriggerEmitter nut;
    public GameObject squirrel;
    private int count;

    private void Start() {
        nut.OnTriggerEnter2d.AddListener((coll) => {
            nut.gameObject.SetActive(false);
            squirrel.SetActive(true);
        });

        foreach (ButtonExtended btn in btns)
        {
            btn.onPress.AddListener(() => {
                // Turning off interactable and raycastTarget makes each button count once. For
                // example, three buttons win on the third distinct press.
                btn.interactable = false;
                btn.GetComponent<Image>().raycastTarget = false;
                AutoDestroySelf newStar = Instantiate(GameManager.instance.correctPrefab,
                    btn.transform);
                // The huge delay keeps the star on the button as a lasting mark.
                newStar.afterSeconds = 1000000;
                newStar.transform.localScale = Vector3.one;
                count++;
                if (count == btns.Length) {
                    AutoDestroySelf winner = Instantiate(GameManager.instance.correctPrefab,
                        this.transform);
                    winner.WinOnDestroyed();
                }
            });
        }
    }
}
