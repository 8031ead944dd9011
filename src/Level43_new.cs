/*
 * Tapping the cat spawns the correct prefab under canvasUI, and it does so only once because the
 * cat button is then disabled. Tapping any dog button spawns a wrong marker there every time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level43_new : MonoBehaviour
{
    private void Start()
    {
        cat.onClick.AddListener(() =>
        {
            cat.interactable = false;
            var x = Instantiate(GameManager.instance.correctPrefab, cat.transform.position, Quaternion.identity, canvasUI);
            x.WinOnDestroyed();
        });

        foreach (var btn in dog)
        {
            btn.onClick.AddListener(() =>
            {
                Instantiate(GameManager.instance.wrongPrefab, btn.transform.position, Quaternion.identity, canvasUI);
            });
        }
    }

    public Transform canvasUI;

    public Button cat;

    public Button[] dog;
}
