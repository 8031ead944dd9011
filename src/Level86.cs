/*
 * Runs a drag-to-safety puzzle. While the guy is being dragged, a loop sound plays and every
 * zombie steps toward him each frame. If the guy touches a Player-tagged collider, the drag is
 * ended and disabled and the win appears. If he touches an Enemy-tagged one, the wrong prefab
 * appears, the drag is ended, and the zombies and the guy return to the positions recorded in
 * Start.
 */
using UnityEngine;

public class Level86 : MonoBehaviour
{
    public TriggerEmitter guy;
    public float zombieSpeed = 200;
    bool dragging;
    public Transform[] zombies;
    /// <summary>
    /// Overwritten in Start from the zombies' current positions, so values set in the inspector are
    /// replaced. guyStartPos is replaced the same way.
    /// </summary>
    public Vector2[] zombieStartPoses;
    public Vector2 guyStartPos = Vector2.zero;
    AudioSource _as;
    
    // Start is called before the first frame update
    void Start()
    {
        _as = GetComponent<AudioSource>();
        zombieStartPoses = new Vector2[zombies.Length];
        for (int i = 0; i < zombieStartPoses.Length; i++)
        {
            zombieStartPoses[i] = zombies[i].transform.position;
        }

        guyStartPos = guy.transform.position;
        var guyDrag = guy.GetComponent<DraggableItemV2>();
        guyDrag.DragStartedEvent.AddListener(() =>
        {
            dragging = true;
            _as.Play();
        });
        guyDrag.DragEndedEvent.AddListener(() =>
        {
            dragging = false;
            _as.Stop();
        });
        guy.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                // Ends the drag by calling the pointer-up handler directly with no event data,
                // then disables dragging so the guy stays on the goal.
                guyDrag.OnPointerUp(null);
                guyDrag.enabled = false;
                Instantiate(GameManager.instance.correctPrefab, guy.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            }else if (coll.CompareTag("Enemy"))
            {
                Instantiate(GameManager.instance.wrongPrefab, guy.transform.position, Quaternion.identity, transform);
                guyDrag.OnPointerUp(null);
                Res();
            }
        });
    }

    void Res()
    {
        // Relies on zombieStartPoses having the same length as zombies, which Start guarantees.
        for (int i = 0; i < zombies.Length; i++)
        {
            zombies[i].position = zombieStartPoses[i];
        }

        guy.transform.position = guyStartPos;
    }

    // Update is called once per frame
    void Update()
    {
        if(dragging)
        {
            foreach (var z in zombies)
            {
                // Each zombie walks toward the guy at zombieSpeed units a second and stops on him.
                z.transform.position = Vector3.MoveTowards(z.position, guy.transform.position, Time.deltaTime * zombieSpeed);
            }
        }
    }
}
