/*
 * A draggable fire. Each frame, guys within radius of it (by anchored position) stop shaking and
 * the rest shake. Once no guy has shaken for timerMax seconds in a row, dragging is disabled and
 * the win prefab appears once. In the editor, each guy is drawn green in range or red out of
 * range, along with a circle around the fire.
 */
using System.Linq;
using UnityEngine;

public class Level211_fire : MonoBehaviour
{
    public float radius = 3f;
    private float timerMax = 2f;
    
    public RectTransform canvas;
    public RectTransform[] guys;
    private bool[] guysShaking;
    private RectTransform rt;

    private float timer;

    private bool over;

    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
        
        // The flags must match the animations started below. Both are hardcoded for four guys, so
        // guys needs exactly four entries.
        guysShaking = new[] {false, true, true, true};
        guys[0].GetComponent<Animator>().Play("idle");
        guys[1].GetComponent<Animator>().Play("shake");
        guys[2].GetComponent<Animator>().Play("shake");
        guys[3].GetComponent<Animator>().Play("shake");
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
            return;
        
        for (int i = 0; i < guys.Length; i++)
        {
            var g = guys[i];
            var dist = (rt.anchoredPosition - g.anchoredPosition).magnitude;
            
            // Switches animation only when the state changes, so the animator is not restarted
            // every frame.
            if (dist <= radius && guysShaking[i])
            {
                guysShaking[i] = false;
                guys[i].GetComponent<Animator>().Play("idle");
            }
            else if(dist > radius && !guysShaking[i])
            {
                guysShaking[i] = true;
                guys[i].GetComponent<Animator>().Play("shake");
            }
        }

        // Any shaking guy resets the timer. At 60 fps, all four must stay in range for about 120
        // frames.
        if (guysShaking.All(v => !v))
            timer += Time.deltaTime;
        else
            timer = 0f;

        if (timer >= timerMax)
        {
            GetComponent<DraggableItemV2>().enabled = false;
            // Makes Update return early from now on, so the prefab is spawned once.
            over = true;
            
            Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
        }
    }

    private void OnDrawGizmos()
    {
        foreach (var g in guys)
        {
            Gizmos.color = (GetComponent<RectTransform>().anchoredPosition - g.anchoredPosition).magnitude <= radius
                ? Color.green
                : Color.red;
            
            Gizmos.DrawWireSphere(g.transform.position,10);
        }

        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, radius / canvas.localScale.x);
    }
}
