/*
 * Three buttons cycle through three sprites when pressed, and the level is won when the first two
 * show sprites[1] and the third shows sprites[2].
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level304 : MonoBehaviour
{
    public Image[] btns;

    public Sprite[] sprites;

    bool over;
    void Start()
    {
        foreach (var btn in btns)
        {
            btn.GetComponent<ButtonExtended>().onPress.AddListener(() =>
            {
                if (over)
                    return;

                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                // Cycles 0 → 1 → 2 → 0, and a sprite outside the first three stays as it is. From
                // all buttons at 0, pressing the first and second once and the third twice wins.
                if (btn.sprite == sprites[0])
                {
                    btn.sprite = sprites[1];
                }
                else if (btn.sprite == sprites[1])
                {
                    btn.sprite = sprites[2];
                }
                else if (btn.sprite == sprites[2])
                {
                    btn.sprite = sprites[0];
                }

                if (btns[0].sprite == sprites[1] && btns[1].sprite == sprites[1] && btns[2].sprite == sprites[2])
                {
                    // Set before winning so that later presses do nothing.
                    over = true;
                    GameManager.WinGame(transform, 1f);
                }
            });
        }
    }
}
