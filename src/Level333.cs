/*
 * Fills a water column as draggable rocks are dropped into a trigger. Each new rock is locked in
 * place and the water tweens to the next target. The third rock starts the pour, shows the
 * waterfall and wins after swapping the two monkey objects. Rocks respond to physics only after
 * their first drag begins.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Level333 : LevelBase
{
    public AudioClip pourAudio;
    public AudioClip dropWaterAudio;
    public List<GameObject> rocksInWater = new List<GameObject>();
    public List<Rock> rocks;
    public TriggerEmitter waterTrig;
    public RectTransform water;
    public RectTransform[] waterTargets;
    public GameObject waterFall;
    public GameObject monkey1, monkey2;
    [System.Serializable]
    public class Rock
    {
        public DraggableItemV2 DI;
        public Rigidbody2D RB;
        public RectTransform RT;
        public Vector2 lastPos;
        public float speed;
    }
    void Start()
    {
        waterTrig.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // Only colliders whose name contains "rock" count, each only once, and at most three
            // of them.
            if (coll.name.Contains("rock") && rocksInWater.Count < 3 && !rocksInWater.Contains(coll.gameObject))
            {
                ExtensionMethods.Play(dropWaterAudio);
                rocksInWater.Add(coll.gameObject);
                water.DOKill();
                // The colliding object must be the DraggableItemV2 object of an entry in rocks for
                // Find to return a match.
                rocks.Find(v=>v.DI.gameObject == coll.gameObject).DI.Disable();
                // The first rock moves the water to waterTargets[0], the second to [1] and the
                // third to [2]; the DOKill above first stops any water tween still running.
                water.DOAnchorPos(waterTargets[rocksInWater.Count - 1].anchoredPosition, 0.5f)
                    .SetId(water).SetEase(Ease.OutBack)
                    .OnComplete(() =>
                {

                });

                if (rocksInWater.Count == 3)
                {
                    ExtensionMethods.Play(pourAudio);
                    waterFall.SetActive(true);
                    this.WaitAndDo(1.5f, () =>
                    {
                        monkey1.ReplaceWith(monkey2);
                        Win(null, 1.5f);
                    });
                }
            }
        });

        foreach (var rock in rocks)
        {
            rock.RB = rock.DI.GetComponent<Rigidbody2D>();
            rock.RT = rock.DI.GetComponent<RectTransform>();
            rock.lastPos = rock.RT.anchoredPosition;
            rock.DI.DragEndedEvent.AddListener(() =>
            {
            });
            // A rigidbody stays kinematic until the first drag of its rock starts, which switches
            // it to physics once.
            rock.DI.DragStartedEvent.AddListenerOnce(() => rock.RB.isKinematic = false);
        }
    }
    private void Update()
    {
        foreach (var rock in rocks)
        {
            
        }
    }

}
