/*
 * Makes a boy chase the burger once the player starts dragging it, moving at speed units per
 * second and facing his direction of motion. The boy's trigger touching anything fails the level.
 * Surviving timerMax seconds changes his sprite, and surviving timerMax plus 2 seconds wins.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level338 : MonoBehaviour
{
    public List<RectTransform> items;
    public DraggableItemV2 burger;
    public RectTransform burgerRT;
    public Image boy;
    public Sprite[] boySprites;
    public float speed = 100;
    public bool started;
    public float timer, timerMax = 5;
    public bool over;
    bool resetted;

    void Start()
    {
        burgerRT = burger.GetComponent<RectTransform>();
        burger.DragStartedEvent.AddListenerOnce(()=> 
        {
            GetComponent<AudioSource>().Play();
            started = true;
            boy.sprite = boySprites[0];
        });
        boy.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) => 
        {
            GetComponent<AudioSource>().Stop();
            Res();
        });
    }

    void Update()
    {
        if(over) return;
        if(started)
        {
            // Normalizing makes the step length independent of distance; when the boy sits exactly
            // on the burger the vector is zero and he stays put.
            var dir = (burgerRT.anchoredPosition - boy.rectTransform.anchoredPosition).normalized * speed * Time.deltaTime;
            boy.rectTransform.anchoredPosition += dir;
            // Faces right only for positive x movement; zero or leftward movement mirrors the
            // sprite.
            boy.transform.localScale = dir.x > 0 ? new Vector3(1,1,1) : new Vector3(-1,1,1);

            timer += Time.deltaTime;
            // With timerMax 5, the sprite switches at 5 seconds and the win comes at 7. The win
            // branch is tested first because both conditions hold by then.
            if(timer >= timerMax + 2)
            {
                boy.GetComponent<TriggerEmitter>().enabled = false;
                over = true;
                boy.sprite = boySprites[2];
                GetComponent<AudioSource>().Stop();
                GameManager.WinGame(transform, 1f);
            }
            else if(timer >= timerMax)
            {
                boy.sprite = boySprites[1];
            }


        }
    }
    void Res()
    {
        if(resetted) return;
        burger.Disable();
        over = true;
        resetted = true;
        Instantiate(GameManager.instance.wrongPrefab, transform)
        .OnDestroyed(()=> { SceneManager.LoadScene(SceneManager.GetActiveScene().name); } );
    }
}
