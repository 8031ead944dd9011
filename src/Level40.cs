/*
 * Makes every draggable item return to where it started when it is released, and plays a
 * three-step ending when Bom is called. Each return tween uses the item itself as its id, so
 * grabbing the item again kills the tween and lets it be caught mid-flight.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level40 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        itemsStartPoses = new Vector2[items.Length];

        for (int i = 0; i < items.Length; i++)
        {
            itemsStartPoses[i] = items[i].transform.position;

            var curItem = items[i];
            var curItemPos = itemsStartPoses[i];
            
            curItem.DragStartedEvent.AddListener(() =>
            {
                DOTween.Kill(curItem);
            });

            curItem.DragEndedEvent.AddListener(() =>
            {
                DOTween.Kill(curItem); 
                
                // SetSpeedBased makes 100 a speed in units per second rather than a duration, so
                // items dropped farther away take longer to return.
                curItem.transform.DOMove(curItemPos, 100f).SetSpeedBased().SetId(curItem);
            });
        }
    }

    public DraggableItemV2[] items;

    public Vector2[] itemsStartPoses;

    public Image boy;

    public Sprite smile;

    public GameObject heart;

    public Image balon;

    public Sprite bomImage;

    private bool over = false;
    
    /// <summary>
    /// Only the first call counts. The balloon pops at once, the boy smiles after one second, the
    /// heart shows after two, and after three the correct prefab spawns with WinOnDestroyed.
    /// </summary>
    public void Bom()
    {
        if (over)
        {
            return;
        }

        over = true;

        balon.sprite = bomImage;
        
        GetComponent<AudioSource>().Play();
        
        this.WaitAndDo(1f, () =>
        {
            boy.GetComponent<AudioSource>().Play();
            boy.sprite = smile;
            boy.transform.GetChild(0).gameObject.SetActive(false);

            this.WaitAndDo(1f, () =>
            {
                heart.SetActive(true);
                
                this.WaitAndDo(1f, () =>
                {
                    var x = Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform);
                    x.WinOnDestroyed();
                });
            });
        });
    }
}
