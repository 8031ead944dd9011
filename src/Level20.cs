/*
 * Counts down six blue buttons. Each click plays a click sound, lowers the count, rewrites the
 * question with the new number and destroys that button. At zero, it creates corr as a child and
 * calls WinOnDestroyed on it. The red button only plays the click sound.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level20 : MonoBehaviour
{
    public AutoDestroySelf corr;
    public TextMeshProUGUI question;
    public Button[] blueButtons;
    public Button redButton;

    int count = 6;

    // Start is called before the first frame update
    void Start()
    {
        // The localized question is looked up per level, and its {0} placeholder receives the
        // current count.
        Strings.SetText(question, string.Format(Strings.cur["question_" + GameManager.instance.currentLevelLocal], count));
        for (int i = 0; i < blueButtons.Length; i++)
        {
            Button curButton = blueButtons[i];
            curButton.onClick.AddListener(() => 
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                count--;
                Strings.SetText(question, string.Format(Strings.cur["question_" + GameManager.instance.currentLevelLocal], count));
                Destroy(curButton.gameObject);
                if (count == 0)
                {
                    Instantiate(corr, transform.position, Quaternion.identity, transform).WinOnDestroyed();
                }
            });
        }

        redButton.onClick.AddListener(() => 
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        });
    }
}
