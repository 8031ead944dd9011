/*
 * Each candy dropped onto the object named "trig" is consumed. It stops emitting and dragging, a
 * matching sugar or the candy itself is hidden, and sugarAll grows to the next size in scales. The
 * fifth candy wins.
 */
using DG.Tweening;
using UnityEngine;

public class Level393 : LevelBase
{
    public AudioClip akAudio;
    
    private void Start()
    {
        foreach (var candy in candies)
        {
            candy.OnTriggerEnter2d.AddListener(coll =>
            {
                if (coll.name == "trig")
                {
                    akAudio.Play();

                    candy.enabled = false;
                    // Calling OnPointerUp directly ends the drag in progress before the component
                    // is disabled.
                    candy.GetComponent<DraggableItemV2>().OnPointerUp(null);
                    candy.GetComponent<DraggableItemV2>().enabled = false;
                    
                    if (candy.gameObject.name == "candy1")
                    {
                        sugars[0].SetActive(false);
                    }
                    else if (candy.gameObject.name == "candy2")
                    {
                        sugars[1].SetActive(false);
                    }
                    else
                    {
                        candy.gameObject.SetActive(false);
                    }
                    
                    // The scale is read before count rises, so candies 1 to 5 use scales[0] to
                    // scales[4].
                    sugarAll.DOScale(scales[count], 0.75f).SetEase(Ease.OutBack);

                    count++;

                    if (count == 5)
                    {
                        Win(null, 0f);
                    }
                }
            });
        }
    }

    public TriggerEmitter[] candies;
    public GameObject[] sugars;
    public float[] scales;
    public Transform sugarAll;

    public int count = 0;
}
