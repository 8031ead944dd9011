/*
 * Wins when the torch stays on the trig collider for timerMax seconds without a break. Trigger
 * listeners set isTouching and switch the flame particles between strong and weak. Update adds up
 * time while touching.
 */
using UnityEngine;

public class Level314 : MonoBehaviour
{
    public float timerMax = 2;
    public GameObject boy1;
    public GameObject boy2;
    public ParticleSystem ps;
    public TriggerEmitter torch;

    public float timer = 0;

    public bool isTouching;

    public bool over;

    ParticleSystem.EmissionModule em;
    ParticleSystem.ShapeModule shape;
    // Start is called before the first frame update
    void Start()
    {
        // These module structs write through to ps, so later changes to em and shape take effect
        // on the particle system.
        em = ps.emission;
        shape = ps.shape;

        torch.OnTriggerEnter2d.AddListener((coll)=>
        {
            if(coll.name == "trig")
            {
                isTouching = true;
                em.rateOverTime = 20;
                shape.enabled = true;
            }
        });
        torch.OnTriggerExit2d.AddListener((coll)=>
        {
            if(coll.name == "trig")
            {
                isTouching = false;
                // Time is not carried over: with timerMax 2, touching for 1.5 s, leaving and
                // touching again still needs a full 2 s.
                timer = 0;

                em.rateOverTime = 5;
                shape.enabled = false;
            }
        });
    }

    void Update()
    {
        if(over) return;
        if(isTouching)
        {
            timer += Time.deltaTime;
            if(timer >= timerMax)
            {
                boy1.ReplaceWith(boy2);
                over = true;
                torch.GetComponent<DraggableItemV2>().Disable();
                GameManager.WinGame(transform, 0);
            }
        }
    }

}
