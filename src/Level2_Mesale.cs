/*
 * Handles the draggable torch. Starting a drag removes its holder object, and touching an
 * Enemy-tagged burner with isEverything set passes the level three seconds later.
 */
using UnityEngine;

public class Level2_Mesale : MonoBehaviour
{
    public GameObject mesaleTutan;
    bool completed;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(() => {
            if (mesaleTutan != null)
            {
                Destroy(mesaleTutan);
            }
        });
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Level2_Burner burner = collision.GetComponent<Level2_Burner>();
            // The completed flag stops repeat contacts from scheduling LevelPassed more than once.
            if (burner && burner.isEverything && !completed)
            {
                completed = true;
                this.WaitAndDo(3, () => 
                {
                    GameManager.instance.LevelPassed();
                });
            }
        }
    }
}
