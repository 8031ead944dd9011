using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weekly puzzle button: puzzles of this week and earlier open, later ones stay locked, and
/// completed ones carry their mark.
/// </summary>
public class WeeklyLevelButton : MonoBehaviour
{
    [SerializeField] Image imageRenderer;
    [SerializeField] Sprite enabledSprite;
    [SerializeField] Sprite disabledSprite;
    [SerializeField] GameObject completedMark;
    [SerializeField] TextMeshProUGUI levelTextField;
    [SerializeField] Button button;
    bool isEnabled;

    /// <summary>
    /// listIndex is the position in WeeklyManager.weeklyPuzzles; the label counts from 1.
    /// </summary>
    public WeeklyLevelButton Init(int listIndex)
    {
        Strings.SetText(levelTextField, string.Format(Strings.cur["weekly_title"], listIndex + 1));

        isEnabled = listIndex <= WeeklyManager.GetCurrentWeek();
        imageRenderer.sprite = isEnabled ? enabledSprite : disabledSprite;
        completedMark.SetActive(WeeklyManager.GetLevelCompleted(listIndex));

        button.onClick.AddListener(() =>
        {
            if (isEnabled)
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                WeeklyManager.OpenWeekly(listIndex);
            }
        });
        return this;
    }
}
