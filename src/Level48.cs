/*
 * Wins only when all three buttons are held at once. presses counts the buttons currently down: it
 * rises on each press and falls on each release. Reaching 3 stops the audio and spawns the correct
 * marker a second later.
 */
using UnityEngine;

public class Level48 : MonoBehaviour {
    public ButtonExtended btn1;
    public ButtonExtended btn2;
    public ButtonExtended btn3;

    private int presses;
    bool gameOver;

    void Start() {
        btn1.onPress.AddListener(() => {
            press(btn1.transform);
        });
        btn2.onPress.AddListener(() => {
            press(btn2.transform);
        });
        btn3.onPress.AddListener(() => {
            press(btn3.transform);
        });
        
        btn1.onRelease.AddListener(release);
        btn2.onRelease.AddListener(release);
        btn3.onRelease.AddListener(release);
    }

    private void press(Transform sender) {
        if (gameOver) return;
        presses++;
        if (presses == 3) {
            gameOver = true;
            GetComponent<AudioSource>().Stop();
            this.WaitAndDo(1, () => {
                Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).WinOnDestroyed();
            });
        } else {
            // A wrong marker appears at the pressed button after 0.25 s, unless all three buttons
            // got held within that window, which sets gameOver and suppresses it.
            this.WaitAndDo(.25f, () => {
                if (!gameOver) Instantiate(GameManager.instance.wrongPrefab, sender.position, Quaternion.identity, transform);
            });
        }
    }

    private void release() {
        presses--;
    }
}
