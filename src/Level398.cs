/*
 * Wins the level when the x-ray stays on the "trig" collider for one continuous second, then stops
 * it from being dragged.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level398 : LevelBase
{
    public TriggerEmitter xray;
    public float timer;
    public bool isTouching;
    private void Start()
    {
        xray.OnTriggerEnter2d.AddListener((coll) => {
            if (coll.name == "trig")
            {
                isTouching = true;
            }
        });

        xray.OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.name == "trig")
            {
                isTouching = false;
                // Leaving resets the timer, so 0.7 s of contact, an exit, then 0.5 s more does not
                // win.
                timer = 0;
            }
        });
    }
    private void Update()
    {
        // Once won, Update stops counting, so Win fires only once.
        if (over)
            return;

        if (isTouching)
        {
            timer += Time.deltaTime;
            if (timer >= 1) {
                over = true;
                xray.GetComponent<DraggableItemV2>().enabled = false;
                Win();
            }
        }
    }
}
