/*
 * Four buttons change places after every wrong pick. Start records each button's starting anchored
 * position. A wrong press locks all buttons and shows the wrong marker, and once the marker is
 * destroyed the buttons move to reordered slots and unlock. Pressing corr locks everything and
 * wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level354 : LevelBase
{
    public Vector2[] poses = new Vector2[4];
    public List<int> indexes = new List<int>() {0,1,2,3};
    public ButtonExtended[] wrongs;
    public ButtonExtended corr;
    List<RectTransform> items;
	void Start () 
    {
        // The order matters: slots 0-2 are the wrongs and slot 3 is corr, matching the four
        // entries of indexes.
        items = new List<RectTransform>();
        items.Add(wrongs[0].GetComponent<RectTransform>());
        items.Add(wrongs[1].GetComponent<RectTransform>());
        items.Add(wrongs[2].GetComponent<RectTransform>());
        items.Add(corr.GetComponent<RectTransform>());
        poses = new Vector2[4];
        poses[0] = items[0].anchoredPosition;
        poses[1] = items[1].anchoredPosition;
        poses[2] = items[2].anchoredPosition;
        poses[3] = items[3].anchoredPosition;

        foreach (var item in wrongs)
        {
            item.onPress.AddListener(()=>{
                foreach (var other in wrongs)
                {
                    other.interactable = false;
                }
                corr.interactable = false;
                Instantiate(GameManager.instance.wrongPrefab,transform).OnDestroyed(()=>{
                    // Item i moves to the slot numbered indexes[i]; with indexes [2,0,3,1], corr
                    // (item 3) takes wrongs[1]'s original spot.
                    indexes.Shuffle();
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        items[i].anchoredPosition = poses[indexes[i]];
                    }
                    foreach (var other in wrongs)
                    {
                        other.interactable = true;
                    }
                    corr.interactable = true;
                });
            });   
        }
        corr.onPress.AddListener(()=>{
            foreach (var item in wrongs)
            {
                item.interactable = false;
            }
            corr.interactable = false;
            Instantiate(GameManager.instance.correctPrefab,corr.transform).WinOnDestroyed();
        });
	}
}
