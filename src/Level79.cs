/*
 * Steps through three question stages, with the question text loaded from custom1_, custom2_ and
 * custom3_ plus the level number. Buttons 0 and 5 each hide the current stage and show the next.
 * Button 6 ends the puzzle, while buttons 1 to 4, 7 and 8 call Wrong.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level79 : MonoBehaviour
{
    public TextMeshProUGUI questionField;
    public Button[] buttons;
    public GameObject[] stages;

    void Start()
    {
        Strings.SetText(questionField, Strings.cur["custom1_" + GameManager.instance.currentLevelLocal.ToString()]);

        buttons[0].onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            stages[0].SetActive(false);
            stages[1].SetActive(true);
            Strings.SetText(questionField, Strings.cur["custom2_" + GameManager.instance.currentLevelLocal.ToString()]);
        });
        buttons[1].onClick.AddListener(() => Wrong(buttons[1].transform));
        buttons[2].onClick.AddListener(() => Wrong(buttons[2].transform));

        buttons[5].onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            stages[1].SetActive(false);
            stages[2].SetActive(true);
            Strings.SetText(questionField, Strings.cur["custom3_" + GameManager.instance.currentLevelLocal.ToString()]);
        });
        buttons[3].onClick.AddListener(() => Wrong(buttons[3].transform));
        buttons[4].onClick.AddListener(() => Wrong(buttons[4].transform));

        buttons[6].onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            // Disables button 6 and buttons 7 and 8 so no further answer registers after the win.
            buttons[7].interactable = buttons[8].interactable = buttons[6].interactable = false;
            var correct = Instantiate(GameManager.instance.correctPrefab, buttons[6].transform.position, Quaternion.identity, transform);
            correct.WinOnDestroyed();
        });
        buttons[7].onClick.AddListener(() => Wrong(buttons[7].transform));
        buttons[8].onClick.AddListener(() => Wrong(buttons[8].transform));
    }

    /// <summary>
    /// Any wrong answer resets fully: a wrong prefab is spawned at the button under this object's
    /// parent with SetTime(0.5f), stage one is shown, the other stages are hidden and the first
    /// question is restored.
    /// </summary>
    void Wrong(Transform sender)
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        var wrong = Instantiate(GameManager.instance.wrongPrefab, sender.position, Quaternion.identity, transform.parent);
        wrong.SetTime(0.5f);
        stages[0].SetActive(true);
        stages[1].SetActive(false);
        stages[2].SetActive(false);
        Strings.SetText(questionField, Strings.cur["custom1_" + GameManager.instance.currentLevelLocal.ToString()]);
    }
}
