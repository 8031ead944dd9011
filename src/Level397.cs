/*
 * Wins the level when the hat stays on the "trig" collider for one continuous second, then swaps
 * the face and locks dragging.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level397 : LevelBase
{
    public TriggerEmitter hat;
    public float timer;
    public bool isTouching;
    public GameObject face1;
    public GameObject face2;
    private void Start()
    {
        hat.OnTriggerEnter2d.AddListener((coll) => {
            if (coll.name == "trig")
            {
                isTouching = true;
            }
        });

        hat.OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.name == "trig")
            {
                isTouching = false;
                // Leaving resets the timer, so the second must be unbroken: 0.6 s, an exit, then
                // 0.6 s more does not win.
                timer = 0;
            }
        });
    }
    private void Update()
    {
        if (over)
            return;

        if (isTouching)
        {
            timer += Time.deltaTime;
            // The timer adds each frame's deltaTime and passes 1 after about a second of contact.
            if (timer >= 1) {
                over = true;
                face1.ReplaceWith(face2);
                hat.GetComponent<DraggableItemV2>().enabled = false;
                Win();
            }
        }
    }
}
