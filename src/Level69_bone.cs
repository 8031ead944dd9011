/*
 * When a collider tagged Enemy enters this trigger, the Image is hidden, dog and kid swap to dog2
 * and kidSmile, and one second later the correct prefab is spawned under the grandparent transform
 * and wins when destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level69_bone : MonoBehaviour
{
    public GameObject dog, dog2;
    public GameObject kid, kidSmile;

    /// <summary>
    /// Set on the first Enemy contact so the swap and win run once.
    /// </summary>
    bool over;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (over)
            return;
        if (collision.CompareTag("Enemy"))
        {
            over = true;
            GetComponent<Image>().enabled = false;
            dog.SetActive(false);
            dog2.SetActive(true);
            kid.SetActive(false);
            kidSmile.SetActive(true);
            this.WaitAndDo(1f, () => {
                var correct = Instantiate(GameManager.instance.correctPrefab, transform.parent.parent);
                correct.WinOnDestroyed();
            });
        }
    }
}
