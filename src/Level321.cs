/*
 * Each button press toggles that image between visible and fully transparent. The level is won
 * once the on/off pattern matches a fixed pattern for two unbroken seconds, and any mismatch
 * resets the timer to zero.
 */
using UnityEngine;

public class Level321 : MonoBehaviour
{
    public UnityEngine.UI.Image[] btns;
    bool[] values;
    /// <summary>
    /// Target pattern: only indices 3 and 4 are on, so the fourth and fifth buttons must be lit and
    /// all others hidden.
    /// </summary>
    bool[] corrValues = new bool[] { false, false, false, true, true, false, false, false, false };
    bool over;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        values = new bool[btns.Length];
        for (int i = 0; i < btns.Length; i++)
        {
            // Copying the index gives each listener its own button instead of the loop variable's
            // last value.
            var curInd = i;
            btns[i].GetComponent<ButtonExtended>().onPress.AddListener(() =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                values[curInd] = !values[curInd];
                btns[curInd].color = values[curInd] ? Color.white : new Color(1, 1, 1, 0);
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            return;
        }
        if (isCorr())
        {
            timer += Time.deltaTime;
            if (timer >= 2)
            {
                over = true;
                GameManager.WinGame(transform, 0);
            }
        }
        else
        {
            timer = 0;
        }


    }

    /// <summary>
    /// Loops over values.Length, which equals btns.Length, so corrValues needs at least that many
    /// entries.
    /// </summary>
    bool isCorr()
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] != corrValues[i])
            {
                return false;
            }
        }
        return true;
    }
}
