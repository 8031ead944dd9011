/*
 * Sets up the start screen. It shows the weekly panel only for languages the weekly feature
 * supports, and picks the weekly text and disclaimer by whether a weekly puzzle is still unplayed.
 * It wires the ready button to open the last unlocked level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StartPanel : MonoBehaviour
{
    public GameObject weeklyAvailablePanel;
    public GameObject weeklyDisclaimer;
    public GameObject weeklyTextNormal;
    public GameObject weeklyTextCompleted;
    public Button readyButton;
    
    

    private void Start()
    {
        weeklyAvailablePanel.SetActive(WeeklyManager.availableLanguages.Contains(Strings.curLang));
        if (WeeklyManager.HasUnplayedWeekly())
        {
            weeklyDisclaimer.SetActive(true);
            weeklyTextCompleted.ReplaceWith(weeklyTextNormal);
        }
        else
        {
            weeklyDisclaimer.SetActive(false);
            weeklyTextNormal.ReplaceWith(weeklyTextCompleted);
        }
        
        readyButton.onClick.AddListener(() =>
        {
            // Disabled first, so further taps cannot open the level again.
            readyButton.interactable = false;
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            GameManager.instance.OpenLevel(GameManager.instance.lastUnlockedLevel);
        });
    }
}
