/*
 * Two turrets each cycle through three aim groups when pressed, and the fire button launches one
 * shot from each barrel tip. Each turret's index picks a row of stuff: the left turret aims at
 * element 1 of that row and the right turret at element 0. Only when both indexes are 1 (mids) do
 * the shots meet at midPoint and explode, giving a win. Otherwise they fly to their own targets,
 * the wrong prefab appears, and on its destruction the shots are removed and fire is re-enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.UI;

public class Level207 : MonoBehaviour
{
    public AudioClip fireSound, expSound;
    public GameObject fx;
    public Transform midPoint;
    public Transform topPrefab;
    public Button btn;
    
    public Transform[] paras, mids, bots;
    private Transform[][] stuff;
    public ButtonExtended[] tops;
    /// <summary>
    /// Starting aim indexes: the left turret on paras (0), the right on bots (2).
    /// </summary>
    private int[] curAngles = new[] {0,2};
    private float[] realAngles = new float[2];
    
    // Start is called before the first frame update
    void Start()
    {
        // Row order must stay paras, mids, bots, because curAngles values and the win check index
        // it by number.
        stuff = new[]
        {
            paras,
            mids,
            bots
        };

        tops[0].onPress.AddListener(() =>
        {
            var topInd = 0;
            var ind =1;
            
            // Wraps 0 to 1 to 2 to 0. From the start, the left turret needs one press to reach
            // mids and the right needs two.
            curAngles[topInd] = (curAngles[topInd]+1)%3;
            // Signed degrees from world right to the target, counterclockwise positive, applied as
            // z rotation so the turret points at it.
            realAngles[topInd] = Vector2.SignedAngle(Vector2.right,stuff[curAngles[topInd]][ind].position-tops[topInd].transform.position);
            tops[topInd].transform.localRotation = Quaternion.Euler(0,0,realAngles[topInd]);
        });
        
        tops[1].onPress.AddListener(() =>
        {
            var topInd = 1;
            var ind =0;
            
            curAngles[topInd] = (curAngles[topInd]+1)%3;
            realAngles[topInd] = Vector2.SignedAngle(Vector2.right,stuff[curAngles[topInd]][ind].position-tops[topInd].transform.position);
            tops[topInd].transform.localRotation = Quaternion.Euler(0,0,realAngles[topInd]);
        });

        btn.onClick.AddListener(() =>
        {
            // Stays off after a win; only the miss path turns it back on.
            btn.interactable = false;
            AudioManager.instance.Play(fireSound);
            
            if (curAngles[0] == 1 && curAngles[1] == 1)
            {
                var topLeft = Instantiate(topPrefab, tops[0].transform.GetChild(0).position, Quaternion.identity, transform);
                var topRight = Instantiate(topPrefab, tops[1].transform.GetChild(0).position, Quaternion.identity, transform);
                
                topLeft.DOMove(midPoint.position, 0.5f);

                // Only this tween carries the callback, since both shots take 0.5 seconds and
                // arrive together.
                topRight.DOMove(midPoint.position, 0.5f)
                        .OnComplete(() =>
                        {
                            fx.SetActive(true);
                            AudioManager.instance.Play(expSound);
                            
                            Destroy(topLeft.gameObject);
                            Destroy(topRight.gameObject);
                            
                            this.WaitAndDo(1, () =>
                            {
                                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                            });
                        });
            }
            else
            {
                var topLeft = Instantiate(topPrefab, tops[0].transform.GetChild(0).position, Quaternion.identity, transform);
                var topRight = Instantiate(topPrefab, tops[1].transform.GetChild(0).position, Quaternion.identity, transform);
                
                // Misses take one second and end at the aimed target instead of the middle.
                topLeft.DOMove(stuff[curAngles[0]][1].position, 1f);

                topRight.DOMove(stuff[curAngles[1]][0].position, 1f)
                        .OnComplete(() =>
                        {
                            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
                            {
                                Destroy(topLeft.gameObject);
                                Destroy(topRight.gameObject);
                                btn.interactable = true;
                            });
                        });
            }
        });
    }
}
