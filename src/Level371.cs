/*
 * Ends the level on the first decisive item dropped into the trigger. An item named "corr" wins,
 * and any name containing "wrong" fails with Res(0f); either way the item is locked in place on
 * the trigger.
 */
using System;
using UnityEngine;

public class Level371 : LevelBase
{
    private void Start()
    {
        trig.OnTriggerEnter2d.AddListener((coll) =>
        {
            // over stays set after the first match, so items entering the trigger later do
            // nothing.
            if (over)
            {
                return;
            }

            if (coll.name == "corr")
            {
                over = true;

                coll.GetComponent<DraggableItemV2>().Disable();
                coll.transform.position = trig.transform.position;

                AudioManager.PlaySnap();

                Win();
            }
            else if (coll.name.Contains("wrong"))
            {
                over = true;

                coll.GetComponent<DraggableItemV2>().Disable();
                coll.transform.position = trig.transform.position;

                AudioManager.PlaySnap();

                Res(0f);
            }
        });
    }

    public TriggerEmitter trig;
}
