/*
 * Checks a grid of toggle buttons against a fixed answer pattern. Each press flips that button's
 * state, plays the matching sound, shows or hides its image, and checks the whole pattern. When
 * every state equals its answer, the buttons are locked and the win prefab follows a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level201 : MonoBehaviour
{
    public AudioClip enableSound;
    public AudioClip disableSound;

    public Image[] btns;

    /// <summary>
    /// The answer pattern. CheckWin reads states at each of these 16 indices, so btns needs at
    /// least 16 entries.
    /// </summary>
    private bool[] corr = new bool[] {  false, false, false, false,
                                        false, false, true, false,
                                        false, true, true, false,
                                        true, true, true, true};


    public bool[] states;

    void Start()
    {
        states = new bool[btns.Length];

        for (int i = 0; i < btns.Length; i++)
        {
            Image btn = btns[i];
            int curInd = i;
            btn.GetComponent<ButtonExtended>().onPress.AddListener(() => 
            {

                if (states[curInd])
                {
                    AudioManager.instance.Play(disableSound);
                }
                else
                {
                    AudioManager.instance.Play(enableSound);
                }

                states[curInd] = !states[curInd];
                // On shows the image fully, while off makes it fully transparent rather than
                // deactivating the object.
                btn.color = states[curInd] ? Color.white : new Color(1,1,1,0);

                CheckWin();
            });
        }
    }

    void CheckWin()
    {
        for (int i = 0; i < corr.Length; i++)
        {
            if (corr[i] != states[i])
            {
                return;
            }
        }

        foreach (Image item in btns)
        {
            item.GetComponent<ButtonExtended>().interactable = false;
        }

        this.WaitAndDo(1f, () => 
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
