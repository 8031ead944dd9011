/*
 * A four-button combination lock: each press sinks its button, locks it and appends its index to
 * l. At four entries, the order 1, 3, 2, 0 opens the lock and wins; any other order shows the
 * wrong marker and resets every button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class Level369 : LevelBase
{
    public AudioClip openAudio;
    public AudioClip clickAudio;
    public ButtonExtended[] btns;
    public Sprite buttonUp;
    public Sprite buttonDown;
    public List<int> l = new List<int>();
    public GameObject item1;
    public GameObject item2;
    void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            int curInd = i;
            btns[curInd].onPress.AddListener(()=>{
                clickAudio.Play();
                btns[curInd].GetComponent<Image>().sprite = buttonDown;
                // The label, child 0, drops 4 units to look pressed and returns to zero on reset.
                btns[curInd].transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = Vector2.down *4;
                // Locking a pressed button keeps the indexes in l distinct, so with four buttons a
                // full attempt uses each button once.
                btns[curInd].interactable = false;
                l.Add(curInd);
                if (l.Count == 4)
                {
                    if (l[0] == 1 && l[1] == 3 && l[2] == 2 && l[3] == 0)
                    {
                        openAudio.Play();
                        item1.ReplaceWith(item2);
                        Win();
                    }
                    else
                    {
                        Instantiate(GameManager.instance.wrongPrefab, transform);
                        l.Clear();
                        foreach (var item in btns)
                        {
                            item.GetComponent<Image>().sprite = buttonUp;
                            item.interactable = true;
                            item.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                        }
                    }
                }
            });
        }
    }
}
