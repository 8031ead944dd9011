/*
 * An arrangement puzzle: items sit in slots whose positions are recorded at start, and poses maps
 * each item to its slot. Dragging an item over another swaps them, with the other item sliding
 * into the dragged one's old slot. Each finished slide reruns CheckWin, which gives every item a
 * happy or sad face from its slot's group of three and wins when all faces are happy.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;
public class Level366 : LevelBase
{
    public AudioClip swipeAudio;
    Dictionary<GameObject, int> poses = new Dictionary<GameObject, int>();
    Vector2[] positions;
    public TriggerEmitter[] items;
    Image[] images;
    public Sprite faceSad;
    public Sprite faceHappy;
    void Start() 
    {
        positions = new Vector2[items.Length];
        images = new Image[items.Length];

        for (int i = 0; i < positions.Length; i++)
        {
            images[i] = items[i].transform.GetChild(0).GetComponent<Image>();
            positions[i] = items[i].GetComponent<RectTransform>().anchoredPosition;
            poses.Add(items[i].gameObject, i);
            int curInd = i;
            TriggerEmitter curItem = items[i];
            items[i].OnTriggerEnter2d.AddListener((coll)=>{
                
                // Only the dragged item reacts, and only while no slide is running and curItem
                // itself is not mid-slide.
                if (poses[curItem.gameObject] < 0)
                    return;
                if (poses.ContainsValue(-1))
                    return;
                if (!curItem.GetComponent<DraggableItemV2>().dragging)
                    return;
                int swapInd = poses[coll.gameObject];
                int dragInd = poses[curItem.gameObject];
                // Index -1 marks the sliding item as busy until it reaches its new slot, so no second
                // swap starts mid-swap; the dragged item takes its new slot at once.
                poses[coll.gameObject] = -1;
                poses[curItem.gameObject] = swapInd;
                swipeAudio.Play();
                coll.GetComponent<RectTransform>().DOAnchorPos(positions[dragInd],.5f).OnComplete(()=>{
                    poses[coll.gameObject] = dragInd;
                    CheckWin();
                });
                
            });
            items[curInd].GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(()=>{
                // Releasing snaps the dragged item to the slot it now owns.
                if (poses[curItem.gameObject] >= 0)
                    curItem.GetComponent<RectTransform>().DOAnchorPos(positions[poses[curItem.gameObject]],.5f).OnComplete(()=>{
                    
                    });
                
            });
        }
        CheckWin();
    }
    void CheckWin()
    {
        if (over)
            return;
        // Items 0 and 8 are always happy, so they never block the win; at least nine items are
        // needed.
        images[0].sprite = faceHappy;
        // A slot's group is slot/3, so slots 0-2 form group 0, slots 3-5 group 1 and slots 6-8
        // group 2. Items 1, 5 and 6 are happy only in group 0; items 2 and 3 must avoid the groups
        // of items 4 and 7; items 4 and 7 must avoid the groups of items 2 and 3.
        images[1].sprite = poses[items[1].gameObject]/3==0?faceHappy:faceSad;
        int i2 = poses[items[2].gameObject]/3;
        int i3 = poses[items[3].gameObject]/3;
        int i4 = poses[items[4].gameObject]/3;
        int i7 = poses[items[7].gameObject]/3;
        images[2].sprite = i2==i4 || i2 == i7?faceSad:faceHappy;
        images[3].sprite = i3==i4 || i3 == i7?faceSad:faceHappy;
        images[4].sprite = i4==i2 || i4 == i3?faceSad:faceHappy;
        images[5].sprite = poses[items[5].gameObject]/3==0?faceHappy:faceSad;
        images[6].sprite = poses[items[6].gameObject]/3==0?faceHappy:faceSad;
        images[7].sprite = i7==i2 || i7 == i3?faceSad:faceHappy;
        images[8].sprite = faceHappy;

        if (images.All(v => v.sprite == faceHappy))
        {
            over = true;
            GameManager.WinGame(transform, 0.5f);
            foreach (var item in items)
            {
                item.GetComponent<DraggableItemV2>().Disable();
            }
        }
    }
}
