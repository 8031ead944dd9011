/*
 * Runs a stick-removal puzzle. Each entry into a stick counts one move, plays a sound and hides
 * that stick. After every move the pattern of visible sticks is checked against a target pattern
 * chosen by the current language. A match locks the sticks and spawns the win prefab. Otherwise,
 * once the language's move budget is spent, Res shows the wrong prefab, brings every stick back
 * and zeroes the counter.
 */
using UnityEngine;

public class Level80_new : MonoBehaviour
{
    public ButtonExtended[] sticks;
    public AudioClip deleteSound;
    private int count;

    /// <summary>
    /// Move budget per attempt: 5 for ES and IT, 6 for every other language.
    /// </summary>
    int countMax
    {
        get
        {
            if(Strings.curLang == Strings.Language.ES) return 5;
            if(Strings.curLang == Strings.Language.IT) return 5;
            return 6;
        }
    }

    void Start()
    {
        foreach (var stick in sticks)
        {
            stick.onEnter.AddListener(() =>
            {
                count++;
                AudioManager.instance.Play(deleteSound);
                stick.gameObject.SetActive(false);
                // Completion is tested before the budget, so a move that both uses up the last
                // allowed removal and completes the pattern counts as a win.
                if (IsCompleted())
                {
                    Dis();
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }else if (count >= countMax)
                    Res();
            });
        }
    }

    void Dis()
    {
        foreach (var stick in sticks)
        {
            stick.interactable = false;
        }
    }

    public void Res()
    {
        Instantiate(GameManager.instance.wrongPrefab, transform);
        foreach (var stick in sticks)
        {
            stick.gameObject.SetActive(true);
        }
        // Zeroing the count gives the player a full budget again after the sticks reappear.
        count = 0;
    }

    bool IsCompleted()
    {
        
        // In each pattern, true means the stick at that index must still be active. Both arrays
        // have 15 entries, so sticks must not have more than 15 elements or the indexing below
        // throws.
        var tr = new bool[] { true, false, false, true, false, true, true, true,true,false,false,false,true,true,true };
        var az = new bool[] { false, true, true, false, true, false, false,false,true,true,true,true,true,true,true };

        
        bool[] arr;
        if (Strings.curLang == Strings.Language.ES) arr = az;
        else if (Strings.curLang == Strings.Language.IT) arr = az;
        else arr = tr;
        
        for (int i = 0; i < sticks.Length; i++)
        {
            // The first stick whose visibility differs from the target ends the check early.
            if (sticks[i].gameObject.activeSelf != arr[i])
                return false;
        }
        return true;
    }
}
