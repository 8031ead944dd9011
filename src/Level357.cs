/*
 * Eggs break only when they hit the floor after being released high enough. Each egg has an
 * isFalling flag that is set when a drag ends above anchored y -90 and cleared when a drag starts.
 * A falling normal egg that hits the floor cracks; the special one breaks and wins the level.
 */
using UnityEngine;
using System.Collections.Generic;
public class Level357 : LevelBase
{
    public AudioClip breakAudio;
    public AudioClip crackAudio;
    public TriggerEmitter[] normalEggs;
    public TriggerEmitter specialEgg;
    public GameObject im1;
    public GameObject im2;
    public Dictionary<TriggerEmitter, bool> isFalling = new Dictionary<TriggerEmitter, bool>();

	void Start () 
    {
        foreach (var item in normalEggs)
        {
            // The dictionary is read inside the callbacks when the event fires, so every egg must
            // be added before its first collision or drag end.
            isFalling.Add(item, false);
            item.OnCollisionEnter2d.AddListener((coll) => {
                if (coll.collider.name == "floor" && isFalling[item])
                {
                    item.enabled = false;
                    item.transform.GetChild(0).gameObject.SetActive(true);
                    crackAudio.Play();
                }
            });
            item.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(()=> {
                // Example: an egg released at y -50 is marked falling, while one released at -120
                // stays false, so touching the floor there does nothing.
                if (item.GetComponent<RectTransform>().anchoredPosition.y > -90)
                    isFalling[item] = true;
            });
            item.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(()=> {
                
                    isFalling[item] = false;
            });
        }
        specialEgg.OnCollisionEnter2d.AddListener((coll) => {
                if (coll.collider.name == "floor" && isFalling[specialEgg])
                {
                    specialEgg.enabled = false;
                    im1.ReplaceWith(im2);
                    breakAudio.Play();
                    Win();
                }
            });
        isFalling.Add(specialEgg, false);
        specialEgg.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(()=> {
                if (specialEgg.GetComponent<RectTransform>().anchoredPosition.y > -90)
                    isFalling[specialEgg] = true;
            });
            specialEgg.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(()=> {
                
                    isFalling[specialEgg] = false;
            });
	}
}
