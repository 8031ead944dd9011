/*
 * Runs a counting question answered with plus, minus and submit buttons. The currentCount property
 * keeps the count at zero or more and mirrors it into the text field. Submit compares the count
 * with CorrectAnswer, which uses a per-language value from Strings.curLang when multiAnswer is
 * set. A right answer locks submit, fades in explainStuff over one second and then spawns the
 * correct prefab at the field. A wrong answer spawns the wrong prefab and leaves submit usable for
 * another try.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Level3 : MonoBehaviour
{
    [Header("If multi answer is false")]
    public int correctAnswer = 8;

    [Header("If multi answer is true")]
    public int correctAnswer_en = 4;
    public int correctAnswer_tr = 4;
    public int correctAnswer_es = 4;
    public int correctAnswer_pt = 4;
    public int correctAnswer_it = 4;
    public int correctAnswer_de = 4;
    public int correctAnswer_fr = 4;
    public int correctAnswer_ru = 4;
    public int correctAnswer_vn = 4;
    public int correctAnswer_kr = 4;
    public int correctAnswer_pl = 6;
    public int correctAnswer_hi = 6;
    public int correctAnswer_in = 6;
    public int correctAnswer_ms = 6;
    public int correctAnswer_ar = 6;
    public int correctAnswer_cz = 4;

    public bool multiAnswer;
    /// <summary>
    /// Languages with no branch of their own, English among them, fall through to correctAnswer_en;
    /// when multiAnswer is off, the language is ignored and correctAnswer is used.
    /// </summary>
    int CorrectAnswer
    {
        get
        {
            if (multiAnswer)
            {
                if (Strings.curLang == Strings.Language.TR)
                    return correctAnswer_tr;
                else if (Strings.curLang == Strings.Language.ES)
                    return correctAnswer_es;
                else if (Strings.curLang == Strings.Language.PT)
                    return correctAnswer_pt;
                else if (Strings.curLang == Strings.Language.IT)
                    return correctAnswer_it;
                else if (Strings.curLang == Strings.Language.DE)
                    return correctAnswer_de;
                else if (Strings.curLang == Strings.Language.FR)
                    return correctAnswer_fr;
                else if (Strings.curLang == Strings.Language.RU)
                    return correctAnswer_ru;
                else if (Strings.curLang == Strings.Language.VN)
                    return correctAnswer_vn;
                else if (Strings.curLang == Strings.Language.KR)
                    return correctAnswer_kr;
                else if (Strings.curLang == Strings.Language.PL)
                    return correctAnswer_pl;
                else if (Strings.curLang == Strings.Language.HI)
                    return correctAnswer_hi;
                else if (Strings.curLang == Strings.Language.IN)
                    return correctAnswer_in;
                else if (Strings.curLang == Strings.Language.MS)
                    return correctAnswer_ms;
                else if (Strings.curLang == Strings.Language.AR)
                    return correctAnswer_ar;
                else if (Strings.curLang == Strings.Language.CZ)
                    return correctAnswer_cz;
                else
                    return correctAnswer_en;
            }
            else
                return correctAnswer;
        }
    }

    public GameObject explainStuff;
    public TextMeshProUGUI inputField;
    public Button plusButton;
    public Button minusButton;
    public Button submitButton;

    int _currentCount;

    int currentCount
    {
        get
        {
            return _currentCount;
        }
        set
        {
            // Negative values are dropped without touching the field, so pressing minus at 0
            // leaves both the count and the text at 0.
            if (value < 0)
                return;
            _currentCount = value;
            inputField.text = value.ToString();
        }
    }
    void Start()
    {
        // Assigning through the setter writes 0 into the text field at start.
        currentCount = 0;
        plusButton.onClick.AddListener(
            () =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                currentCount++;
            });
        minusButton.onClick.AddListener(
            () =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                currentCount--;
            });
        submitButton.onClick.AddListener(
            () =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                if (currentCount == CorrectAnswer)
                {
                    // Disabling submit blocks repeat submissions while the fade and the win run.
                    submitButton.interactable = false;
                    // Activated before the lookups below, since GetComponentsInChildren skips
                    // components on inactive objects by default.
                    explainStuff.SetActive(true);
                    var explainImages = explainStuff.GetComponentsInChildren<Image>();
                    var explainTexts = explainStuff.GetComponentsInChildren<TextMeshProUGUI>();

                    // Tweens a value from 0 to 1 over 1 second and passes it to Set as a for every
                    // image and text under explainStuff, so they all fade in together.
                    DOTween.To((f) =>
                    {
                        for (int i = 0; i < explainImages.Length; i++)
                        {
                            explainImages[i].color = explainImages[i].color.Set(a: f);
                        }
                        for (int i = 0; i < explainTexts.Length; i++)
                        {
                            explainTexts[i].color = explainTexts[i].color.Set(a: f);
                        }
                    }, 0f, 1f, 1f).OnComplete(() =>
                    {
                        // Spawns at the field's position under this object, and the level ends
                        // through WinOnDestroyed on that instance.
                        Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
                    });
                }
                else
                {
                    // Nothing else changes here, so the player can adjust the count and submit
                    // again.
                    Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
                }

            });
    }

}
