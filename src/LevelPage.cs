/*
 * Holds references to one page's level buttons and to its back and forward buttons.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelPage : MonoBehaviour {
    public LevelPanel_LevelButton[] buttons;
    public Button backButton;
    public Button forwardButton;
}
