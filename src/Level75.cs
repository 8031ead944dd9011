/*
 * Listens to every trigger emitter; the first entry swaps the crying baby for the happy one and
 * spawns the correct prefab under this transform a second later to win.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level75 : MonoBehaviour
{
    public GameObject babyCry, babyHappy;
    public TriggerEmitter[] iAll; //triggers

    private void Start()
    {
        foreach (var i in iAll)
        {
            // Touching any one trigger solves the level, once. The emitter that fired is hidden.
            i.OnTriggerEnter2d.AddListener((coll) => {
                // An active babyHappy serves as the solved flag.
                if (babyHappy.activeSelf) return;
                babyCry.SetActive(false);
                babyHappy.SetActive(true);
                i.gameObject.SetActive(false);
                this.WaitAndDo(1f, () => {
                    var correct = Instantiate(GameManager.instance.correctPrefab, transform, false);
                    correct.WinOnDestroyed();
                });
            });
        }
    }
}
