/*
 * Runs an archery level. A body swings between two angle limits, and the button shoots at
 * whichever of four aim bands the angle is in. Each target takes one snapped arrow. Shooting an
 * already snapped target once splits it into two pieces, and each piece touched by a "trig"
 * collider adds an arrow to the bag. Update drives the swing and reloads from the bag after a 1 s
 * cooldown. Running out of arrows before a split loses the level, and snapping every target wins
 * it.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level381 : LevelBase
{
    public float rotateSpeed = 10;

    public Button button;

    public Transform body;

    public bool isDown = true;

    public System.Collections.Generic.List<GameObject> aims;

    /// <summary>
    /// Five descending angle limits: ranges[0] and ranges[4] are the ends of the swing, and aims[i]
    /// is live between ranges[i+1] and ranges[i].
    /// </summary>
    public float[] ranges;

    public RectTransform arrowInHand;

    /// <summary>
    /// Next bag slot filled by a picked-up piece; pickups fill arrowsInBag from index 2 on.
    /// </summary>
    public int count1 = 2;

    public GameObject[] snappeds;
    public GameObject[] arrowsInBag;
    public TriggerEmitter[] splitteds;

    public float timer;
    public bool isSplitted;

    /// <summary>
    /// Next bag slot to draw an arrow from; arrows are drawn in array order.
    /// </summary>
    public int count2;

    void Start()
    {
        foreach (var item in splitteds)
        {
            item.OnTriggerEnter2d.AddListener((coll) =>
            {
                if (coll.name == "trig")
                {
                    arrowsInBag[count1++].SetActive(true);
                    item.gameObject.SetActive(false);
                    AudioManager.PlaySnap();
                }
            });
        }

        button.onClick.AddListener(() =>
        {
            Shoot();
        });
    }

    private void Shoot()
    {
        if (!arrowInHand.gameObject.activeSelf)
            return;

        var index = aims.FindIndex(v => v.activeSelf);

        if (index == -1)
        {
            return;
        }

        // Once a piece has been picked up (count1 above 2) or two arrows have been drawn, an
        // already snapped target can't be shot again.
        if (count1 > 2 && snappeds[index].activeSelf)
        {
            return;
        }

        if (count2 == 2 && snappeds[index].activeSelf)
        {
            return;
        }

        button.interactable = false;
        timer = 1;

        AudioManager.PlaySnap();

        arrowInHand.gameObject.SetActive(false);

        // The first shot at a snapped target splits it, enabling the pieces at splitteds[2i] and
        // splitteds[2i+1]. Only one split can happen per level.
        if (snappeds[index].activeSelf && !isSplitted)
        {
            isSplitted = true;

            splitteds[index * 2].gameObject.SetActive(true);
            splitteds[index * 2 + 1].gameObject.SetActive(true);
        }
        else
        {
            snappeds[index].SetActive(true);
        }

        // Before any split, an empty bag after this shot loses the level through Res(0).
        if (!isSplitted)
        {
            if (!arrowsInBag.Any(v => v.activeSelf))
            {
                over = true;

                Res(0);
                return;
            }
        }

        if (snappeds.All(v => v.activeSelf))
        {
            Win(null, 1.5f);
        }
    }

    private void Update()
    {
        if (over)
            return;

        // The body turns at rotateSpeed degrees per second, in the negative direction while isDown
        // is true.
        var angle = (body.localRotation.eulerAngles.z + Time.deltaTime * rotateSpeed * (isDown ? -1 : 1)).ClampAngle_180();

        body.localRotation = Quaternion.Euler(body.localRotation.eulerAngles.Set(z: angle));

        // The swing reverses at the limits: reaching ranges[0] turns it down, and reaching
        // ranges[4] turns it up.
        if (angle >= ranges[0])
        {
            isDown = true;
        }
        else if (angle <= ranges[4])
        {
            isDown = false;
        }

        aims[0].SetActive(angle < ranges[0] && angle > ranges[1]);
        aims[1].SetActive(angle < ranges[1] && angle > ranges[2]);
        aims[2].SetActive(angle < ranges[2] && angle > ranges[3]);
        aims[3].SetActive(angle < ranges[3] && angle > ranges[4]);

        timer -= Time.deltaTime;
        // Reload: once timer, which Shoot sets to 1, runs out, the next bag arrow moves to the
        // hand.
        if (!arrowInHand.gameObject.activeSelf && timer < 0)
        {
            if (arrowsInBag.Any(v => v.activeSelf))
            {
                arrowsInBag[count2++].SetActive(false);
                button.interactable = true;
                arrowInHand.gameObject.SetActive(true);
            }
        }
    }
}
