/*
 * Starts at four contacts, and each trigger exit lowers the count. The exit that brings it to zero
 * opens the flower and passes the level three seconds later.
 */
using UnityEngine;

public class Level4_Sun : MonoBehaviour
{
    private int touchingCount = 4;

    private void OnTriggerExit2D(Collider2D collision)
    {
        touchingCount--;
        
        if (touchingCount == 0)
        {
            flowerClose.SetActive(false);
            flowerOpen.SetActive(true);

            this.WaitAndDo(3f, () =>
            {
                GameManager.instance.LevelPassed();
            });
        }
    }

    public GameObject flowerClose;
    public GameObject flowerOpen;
}
