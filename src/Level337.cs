/*
 * Moves each human along the same two-point path, pausing it while it overlaps an item and
 * resuming it when the item leaves. Each human that reaches the end plays a sound, is hidden and
 * is counted, and the third arrival wins. Update fails the level as soon as two active humans come
 * within minDist of each other. It also keeps the items' draw order sorted by height.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level337 : MonoBehaviour
{
    public DraggableItemV2[] stones;
    public float minDist = 100;
    public AudioClip enterAudio;
    public RectTransform[] humans;
    public Transform[] targets;
    public float speed = 200;
    public List<RectTransform> items;
    public int coun;
    bool over, resetted;
    void Start()
    {
        foreach (var item in stones)
        {
            item.DragEndedEvent.AddListener(()=>
            {
                AudioManager.PlaySnap();
            });
        }
        foreach (var human in humans)
        {
            human.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) => 
            {
                // Touching another human is ignored here; only item colliders stop a human, while
                // human-to-human contact is checked by distance in Update.
                if(!coll.name.Contains("human") && coll.name.Contains("item"))
                {
                    human.DOPause();
                }
            });
            human.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((coll) => 
            {
                if(coll.name.Contains("item"))
                    human.DOPlay();
            });
            // Speed-based, so speed is units per second along the path rather than a total
            // duration.
            human.DOPath(new Vector3[]{targets[0].position, targets[1].position}, speed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() => 
            {
                enterAudio.Play();
                coun++;
                human.gameObject.SetActive(false);
                // Fires on exactly the third arrival, counted across all humans.
                if(coun == 3) GameManager.WinGame(transform, 1f);
            });
        }
    }
    void Update()
    {
        if(over) return;
        for (int i = 0; i < humans.Length; i++)
        {
            for (int j = i+1; j < humans.Length; j++)
            {
                if(humans[i].gameObject.activeSelf && humans[j].gameObject.activeSelf && Vector2.Distance(humans[i].anchoredPosition, humans[j].anchoredPosition) < minDist){
                    over = true;
                    Res();
                }
            }
        }
        // Sorts by descending y; the difference is scaled by 100 before the int cast, so gaps
        // under 0.01 count as equal. For example, 10 against 20 gives 1000, which puts the higher
        // item first.
        items.Sort((x, y)=> (int)((y.anchoredPosition.y - x.anchoredPosition.y) * 100));
        for (int i = 0; i < items.Count; i++)
        {
            // Lower items get higher sibling indexes and are drawn over higher ones.
            if(items[i].GetSiblingIndex() != i) items[i].SetSiblingIndex(i);
        }
    }
    void Res()
    {
        if(resetted) return;
        foreach (var item in humans)
            item.DOKill();
        DOTween.Kill(this);
        resetted = true;
        Instantiate(GameManager.instance.wrongPrefab, transform)
        .OnDestroyed(()=> { SceneManager.LoadScene(SceneManager.GetActiveScene().name); } );
    }
}
