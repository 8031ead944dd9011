/*
 * Holding the button without a break for maxTime seconds swaps frog1 for frog2 and wins after 1.5
 * seconds.
 */
using UnityEngine;

public class Level91 : MonoBehaviour
{
    public GameObject frog1, frog2;
    public ButtonExtended btn;
    float curTime;
    float maxTime = 2;
    bool pressing, over;
    // Start is called before the first frame update
    void Start()
    {
        btn.onPress.AddListener(() => { pressing = true; });
        btn.onRelease.AddListener(() => { 
            pressing = false;
            // Releasing clears the timer, so two 1-second presses do not add up to 2 seconds.
            curTime = 0;
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (over) return;
        if (pressing)
        {
            curTime += Time.deltaTime;
            if (curTime >= maxTime)
            {
                // Setting over stops Update, so holding on does not schedule more wins.
                over = true;
                frog1.SetActive(false);
                frog2.SetActive(true);
                this.WaitAndDo(1.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        }
    }
}
