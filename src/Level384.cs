/*
 * Drives a three-reel slot machine alongside three snap targets. Each reel is a pair of images:
 * items1 sits at rest at y 0 and items2 waits above it at y1. Pulling the arm picks a random
 * symbol for each reel, slides both images of each reel down by y1 together, and one second later
 * copies the symbols onto items1 and puts both images back in place. Separately, each target in
 * snappeds waits for an object whose name contains "star". When one arrives, it hides that
 * column's reel images and counts it, and the third hit wins the level.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level384 : LevelBase
{
    public Sprite[] sprites;
    public Image[] items1;
    public Image[] items2;
    public TriggerEmitter[] snappeds;
    int count;
    public ButtonExtended arm;
    public float y1 = 157.1f;

    void Start()
    {
        for (int _i = 0; _i < 3; _i++)
        {
            // A copy of the loop index, so that each listener keeps its own column rather than the
            // final loop value.
            var curInd = _i;

            var item = snappeds[curInd];

            item.OnTriggerEnter2d.AddListener(coll =>
            {
                if (coll.name.Contains("star"))
                {
                    items1[curInd].gameObject.SetActive(false);
                    items2[curInd].gameObject.SetActive(false);
                    AudioManager.PlaySnap();
                    coll.gameObject.SetActive(false);
                    item.GetComponent<Image>().enabled = true;
                    count++;

                    // Setting over and disabling the arm here also makes the pending reset at the
                    // end of a spin leave the arm locked.
                    if (count == 3)
                    {
                        over = true;
                        arm.interactable = false;
                        Win(null, 1.5f);
                    }
                }
            });
        }

        arm.onPress.AddListener(() =>
        {
            // Locked until the reset one second later, so a spin cannot overlap another spin; after
            // the win it stays locked.
            arm.interactable = false;

            arm.transform.DORotate(new Vector3(0, 0, -45), 0.3f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
            });
            
            int[] indexes = new int[3];
            
            // Rerolls only while all three indexes are equal, so a spin never shows three
            // identical symbols: (1,1,1) is rolled again, while (1,1,2) is kept.
            do
            {
                indexes[0] = UnityEngine.Random.Range(0, 3);
                indexes[1] = UnityEngine.Random.Range(0, 3);
                indexes[2] = UnityEngine.Random.Range(0, 3);
            } while (indexes[0] == indexes[1] && indexes[1] == indexes[2]);
            
            
            for (int _i = 0; _i < items2.Length; _i++)
            {
                var delay = UnityEngine.Random.value*0.25f;
                
                items2[_i].sprite = sprites[indexes[_i]];
                // The incoming image slides from y1 down to 0 while the outgoing one slides from 0
                // to -y1, using the same random delay of up to 0.25 s so that the pair moves as
                // one.
                items2[_i].rectTransform.DOAnchorPos(items2[_i].rectTransform.anchoredPosition.Set(y: 0), 0.5f).SetEase(Ease.OutBack).SetDelay(delay);
                items1[_i].rectTransform.DOAnchorPos(items2[_i].rectTransform.anchoredPosition.Set(y: -y1), 0.5f).SetEase(Ease.OutBack).SetDelay(delay).OnComplete(() =>
                {

                });
            }
            
            // The one-second wait is longer than the longest tween (0.25 s delay plus 0.5 s), so
            // the positions are reset only after both images have stopped.
            this.WaitAndDo(1f, () =>
            {
                for (int _i = 0; _i < items1.Length; _i++)
                {
                    items1[_i].sprite = sprites[indexes[_i]];
                    items1[_i].rectTransform.anchoredPosition = items1[_i].rectTransform.anchoredPosition.Set(y: 0);
                    items2[_i].rectTransform.anchoredPosition = items1[_i].rectTransform.anchoredPosition.Set(y: y1);
                }

                // The arm is unlocked again only if no win happened during the spin.
                arm.interactable = !over;
            });
        });
        
    }
}
