/*
 * Wins when the player keeps dragging the toy for timerMax seconds without letting go: the baby
 * cries, the mom's face changes, and the base Win runs after 1.5 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level340 : LevelBase
{
    public DraggableItemV2 toy;
    public float timer;
    public float timerMax = 3;
    public GameObject babyFace1, babyFace2;
    public GameObject baby;
    public GameObject babyArm;
    public GameObject babyCry;
    public GameObject momFace1, momFace2;
    public bool isHolding;
    Vector2 toyPos;
    void Start()
    {
        // The world position is saved so a released toy can glide back to where it started.
        toyPos = toy.transform.position;
        toy.DragEndedEvent.AddListener(()=> 
        {
            if(over) return;
            babyFace2.ReplaceWith(babyFace1);
            isHolding = false;
            timer = 0;
            // Dragging is off during the one-second return tween and is re-enabled when it
            // completes. Releasing also restarts the hold timer from zero, so the hold must be
            // continuous.
            toy.enabled = false;
            toy.transform.DOMove(toyPos, 1).OnComplete(()=> 
            {
                toy.enabled = true;
            });
        });
        toy.DragStartedEvent.AddListener(()=>
        {
            isHolding = true;
            babyFace1.ReplaceWith(babyFace2);
        });
    }
    void Update()
    {
        if(over) return;
        if(isHolding)
        {
            timer += Time.deltaTime;
            if(timer >= timerMax)
            {
                baby.ReplaceWith(babyCry);
                babyArm.SetActive(false);
                momFace1.ReplaceWith(momFace2);
                over = true;
                Win(timerVal: 1.5f);
            }
        }
    }
}
