/*
 * On the first trigger contact, swaps the question for the level's "custom1_" string, hides this
 * object's own text, and 1.5 seconds later spawns the correct prefab on the parent. Later contacts
 * are ignored.
 */
using TMPro;
using UnityEngine;

public class Level41_L : MonoBehaviour
{
    private bool over = false;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (over)
        {
            return;
        }

        over = true;
        AudioManager.PlaySnap();
        
        Strings.SetText(q, Strings.cur["custom1_" + GameManager.instance.currentLevelLocal.ToString()]);
        GetComponent<TextMeshProUGUI>().enabled = false;

        this.WaitAndDo(1.5f, () =>
        {
            var x = Instantiate(GameManager.instance.correctPrefab, transform.parent.position, Quaternion.identity,
                transform.parent);
            x.WinOnDestroyed();
        });
    }

    public TextMeshProUGUI q;
}
