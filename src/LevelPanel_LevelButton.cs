/*
 * One button in the level list: Init stores its level number, sets its label, wires its click and
 * picks its look.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelPanel_LevelButton : MonoBehaviour {
    [SerializeField] Image imageRenderer;
    [SerializeField] Sprite enabledSprite;
    [SerializeField] Sprite disabledSprite;
    [SerializeField] Sprite skippedSprite;
    [SerializeField] GameObject skippedTextField;
    [SerializeField] TextMeshProUGUI levelTextField;
    [SerializeField] Button button;
    bool isEnabled;
    int level;

    public LevelPanel_LevelButton Init(int level) {
        this.level = level;

        Strings.SetText(levelTextField, string.Format(Strings.cur["level_title"], level));
        
        // isEnabled is read at click time, so a locked button plays no sound and opens nothing.
        button.onClick.AddListener(() => {
            if (isEnabled) {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                GameManager.instance.OpenLevel(level);
            }
        });

        UpdateSelf();
        return this;
    }

    private void Start() { }

    void UpdateSelf() {
        // A level is open when it is at or below the last unlocked one; with lastUnlockedLevel 7,
        // levels 1 to 7 are open and level 8 shows disabledSprite. Open levels that were skipped
        // use skippedSprite and show the skipped label.
        isEnabled = GameManager.instance.lastUnlockedLevel >= level;
        if (isEnabled) {
            if (GameManager.instance.IsLevelSkipped(level)) {
                imageRenderer.sprite = skippedSprite;
                skippedTextField.SetActive(true);
            } else {
                imageRenderer.sprite = enabledSprite;
                skippedTextField.SetActive(false);
            }
        }  else { 
            imageRenderer.sprite = disabledSprite;
            skippedTextField.SetActive(false);
        }
    }
}
