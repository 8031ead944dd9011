using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One page of the weekly list: five puzzle buttons plus arrows that WeeklyLevelsPanel wires or hides.
/// </summary>
public class WeeklyLevelPage : MonoBehaviour
{
    public WeeklyLevelButton[] buttons;
    public Button backButton;
    public Button forwardButton;
}
