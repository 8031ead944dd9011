/*
 * Advances through three box states as the device is turned first to landscape-right and then to
 * upside-down portrait. Each step plays a sound and swaps the visible box, and reaching the last
 * state shows the win prefab 1.5 seconds later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class Level208 : MonoBehaviour
{
    public AudioClip rotateSound,rotateSound2;
    private int state;
    public GameObject[] boxes;

    // Update is called once per frame
    void Update()
    {
        var o = GameManager.orientation;
        // Order is enforced: upside-down portrait counts only after landscape-right, and state 2
        // has no branch, so the win is scheduled once.
        if (state == 0)
        {
            if (o == DeviceOrientation.LandscapeRight)
            {
                state = 1;
                AudioManager.instance.Play(rotateSound);
                boxes[0].SetActive(false);
                boxes[1].SetActive(true);
            }
        }
        else if (state == 1)
        {
            if (o == DeviceOrientation.PortraitUpsideDown)
            {
                AudioManager.instance.Play(rotateSound2);
                state = 2;
                boxes[1].SetActive(false);
                boxes[2].SetActive(true);

                this.WaitAndDo(1.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        }
    }
}
