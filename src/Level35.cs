/*
 * Wins the level when both buttons are held down at the same time: presses counts the buttons
 * currently held, rising on each press and falling on each release.
 */
using UnityEngine;

public class Level35 : MonoBehaviour
{
    public ButtonExtended btn1;
    public ButtonExtended btn2;
    int presses;
    bool gameOver;
    void Start()
    {
        btn1.onPress.AddListener(()=>{
            press(btn1.transform);
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        });
        btn2.onPress.AddListener(()=>{
            press(btn2.transform);
        });
        btn1.onRelease.AddListener(release);
        btn2.onRelease.AddListener(release);
    }
    void press(Transform sender)
    {
        if (gameOver)
            return;
        presses++;
        // Example: btn1 pressed gives 1, then btn2 pressed while btn1 is still down gives 2;
        // releasing btn1 first drops the count back to 1.
        if (presses == 2)
        {
            gameOver = true;
            Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).WinOnDestroyed();
        }
            
    }
    void release()
    {
        presses--;
    }
}
