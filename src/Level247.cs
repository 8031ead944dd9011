/*
 * Each bowl's trigger events keep a set of the objects inside that bowl. Every entry restarts a
 * one-second check. The level is won only when every bowl holds exactly three objects that all
 * share the name of the first one. Exits update the sets but start no check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level247 : MonoBehaviour
{
    public TriggerEmitter[] bowls;
    private List<HashSet<GameObject>> bowlContents = new List<HashSet<GameObject>>();

    private void Start() {
        // make gravity have Y value of -9.81
        Physics2D.gravity = Vector2.down * 9.81f;
        print(Physics2D.gravity);

        for (int i = 0; i < bowls.Length; i++) 
        {
            bowlContents.Add(new HashSet<GameObject>());
            // The lambdas capture this copy and not i. Each listener therefore keeps its own bowl
            // index.
            int curInd = i;
            bowls[curInd].OnTriggerEnter2d.AddListener((coll) => {
                bowlContents[curInd].Add(coll.gameObject);
                CheckWin();
            });
            bowls[curInd].OnTriggerExit2d.AddListener((coll) => {
                if(bowlContents[curInd].Contains(coll.gameObject)) {
                    bowlContents[curInd].Remove(coll.gameObject);
                }
            });
        }
    }

    private Coroutine lastCheckWinCoroutine;

    private void CheckWin() {
        // Stopping the pending check means a burst of entries is judged once, one second after the
        // last entry.
        if(lastCheckWinCoroutine != null) {
            StopCoroutine(lastCheckWinCoroutine);
        }
        lastCheckWinCoroutine = this.WaitAndDo(1, () => {
            foreach (HashSet<GameObject> bowlContent in bowlContents)
            {
                if (bowlContent.Count != 3) {
                    return;
                }
                // Objects are matched by name, not by identity. An empty bowls array passes the
                // loop and wins at once.
                if (!bowlContent.All(v => v.name == bowlContent.ElementAt(0).name)) {
                    return;
                }
            }
            AutoDestroySelf winner = Instantiate(GameManager.instance.correctPrefab,
                this.transform);
            winner.WinOnDestroyed();
        });
    }
}
