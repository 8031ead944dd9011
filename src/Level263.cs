/*
 * Apples are tapped across three stages, and each tap hides the apple and raises a running count.
 * The count moves play from the first stage to the second at 3, to the third at 8, and wins at 18.
 * Tapping any other fruit resets everything through Res and shows the wrong prefab.
 */
using UnityEngine;

public class Level263 : MonoBehaviour
{
    public AudioClip ses;
    public GameObject[] stages;
    public ButtonExtended[] apples;
    public ButtonExtended[] otherFruits;

    int count;

    void Start()
    {
        foreach (var item in apples)
        {
            item.onPress.AddListener(() => {
                ses.Play();
                item.gameObject.SetActive(false);
                count++;
                // The count is cumulative, so the thresholds mean 3 apples, then 5 more, then 10
                // more.
                if (stages[0].activeSelf && count == 3)
                {
                    stages[0].SetActive(false);
                    stages[1].SetActive(true);
                }
                else if (stages[1].activeSelf && count == 8)
                {
                    stages[1].SetActive(false);
                    stages[2].SetActive(true);
                }
                else if (stages[2].activeSelf && count == 18)
                {
                    foreach (var fruit in otherFruits)
                    {
                        // Stops the other fruits from resetting the level after the win.
                        fruit.interactable = false;
                    }
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
            });
        }

        foreach (var item in otherFruits)
        {
            item.onPress.AddListener(() => {
                Res();
                Instantiate(GameManager.instance.wrongPrefab, transform);
            });
        }
    }

    /// <summary>
    /// Restores every apple and fruit and returns to the first stage, so a mistake starts over from
    /// zero.
    /// </summary>
    void Res()
    {
        count = 0;
        stages[0].SetActive(true);
        stages[1].SetActive(false);
        stages[2].SetActive(false);
        foreach (var item in apples)
        {
            item.gameObject.SetActive(true);
        }
        foreach (var item in otherFruits)
        {
            item.gameObject.SetActive(true);
        }
    }
}
