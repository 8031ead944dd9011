/*
 * A single-letter answer pad: each key replaces the input with its letter, clear empties it, and
 * submit compares it with the answer for the current language. Russian shows a separate key set
 * labelled from russianAlphabet, while every other language uses Latin keys labelled from A
 * upward. Labels are created at runtime as child text objects, so the keys need no text of their
 * own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level54 : MonoBehaviour
{
    public Button clear;
    public Button submit;
    public GameObject buttonsParent;
    public GameObject buttonsRUParent;
    public Button[] buttons;
    public Button[] buttons_ru;
    /// <summary>
    /// Key i on the Russian pad maps to the i-th character here, so buttons_ru must not outnumber
    /// its letters.
    /// </summary>
    private const string russianAlphabet = "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";
    /// <summary>
    /// These public fields are serialized, so values set in the inspector replace these
    /// initializers.
    /// </summary>
    public string correctValue_en = "G";
    public string correctValue_tr = "E";
    public string correctValue_es = "E";
    public string correctValue_pt = "E";
    public string correctValue_de = "E";
    public string correctValue_it = "E";
    public string correctValue_ru = "E";
    public string correctValue_pl = "E";
    public string correctValue_in = "E";
    public string correctValue_ms = "E";
    public string correctValue_cz = "Y";
    public TextMeshProUGUI inputField;
    private string _input = string.Empty;

    /// <summary>
    /// Any language without its own branch falls back to the English answer.
    /// </summary>
    private string correctValue
    {
        get
        {
            if (Strings.curLang == Strings.Language.ES) return correctValue_es;
            if (Strings.curLang == Strings.Language.TR) return correctValue_tr;
            if (Strings.curLang == Strings.Language.PT) return correctValue_pt;
            if (Strings.curLang == Strings.Language.DE) return correctValue_de;
            if (Strings.curLang == Strings.Language.IT) return correctValue_it;
            if (Strings.curLang == Strings.Language.RU) return correctValue_ru;
            if (Strings.curLang == Strings.Language.PL) return correctValue_pl;
            if (Strings.curLang == Strings.Language.IN) return correctValue_in;
            if (Strings.curLang == Strings.Language.MS) return correctValue_ms;
            if (Strings.curLang == Strings.Language.CZ) return correctValue_cz;
            return correctValue_en;
        }
    }

    /// <summary>
    /// The setter keeps the visible field in sync; writing _input directly would leave the display
    /// stale.
    /// </summary>
    private string input
    {
        get => _input;
        set
        {
            _input = value;
            inputField.text = value;
        }
    }
    
    private void Start()
    {
        if (Strings.curLang == Strings.Language.RU)
        {
            buttonsParent.SetActive(false);
            buttonsRUParent.SetActive(true);
            
            for (int i = 0; i < buttons_ru.Length; i++)
            {
                // Copies the index for the closure; capturing i instead would give every key the
                // last value.
                int curInd = i;
                buttons_ru[i].onClick.AddListener(() =>
                {
                    AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                    // Assigns rather than appends, so the input is always either empty or one
                    // letter.
                    input = russianAlphabet[curInd].ToString();
                });
                
                GameObject text = new GameObject("text");
                var tmp = text.AddComponent<TextMeshProUGUI>();
                // Russian labels get the Russian bold font, while the Latin labels below keep the
                // TextMeshPro default.
                tmp.font = GameManager.instance.fontsBold[Strings.Language.RU];
                tmp.text = russianAlphabet[i].ToString();
                tmp.color = Color.black;
                tmp.fontSize = 80;
                tmp.alignment = TextAlignmentOptions.Center;
                // worldPositionStays false keeps the label's local layout relative to the key.
                text.transform.SetParent(buttons_ru[i].transform, false);
            }
        }
        else
        {
            buttonsParent.SetActive(true);
            // Null-checked here, so the Russian pad may be left unassigned for other languages;
            // the Russian branch above uses it unchecked.
            if (buttonsRUParent != null) buttonsRUParent.SetActive(false);
            for (int i = 0; i < buttons.Length; i++)
            {
                int curInd = i;
                buttons[i].onClick.AddListener(() =>
                {
                    AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                    // Key 0 gives "A" and key 6 gives "G"; keys past the 26th would yield
                    // characters beyond Z.
                    input = ((char)('A' + curInd)).ToString();
                });

                GameObject text = new GameObject("text");
                var tmp = text.AddComponent<TextMeshProUGUI>();
                tmp.text = ((char)('A' + i)).ToString();
                tmp.color = Color.black;
                tmp.fontSize = 80;
                tmp.alignment = TextAlignmentOptions.Center;
                text.transform.SetParent(buttons[i].transform, false);
            }
        }

        clear.onClick.AddListener(() =>
        {
            input = string.Empty;
        });
        submit.onClick.AddListener(() =>
        {
            // String == is an ordinal, case-sensitive comparison, so an empty input never matches
            // a non-empty answer.
            if (input == correctValue)
            {
                // Disabled on success so the correct marker can't be spawned twice.
                submit.interactable = false;
                Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity,
                    transform).WinOnDestroyed();
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity,
                    transform);
            }
        });
    }
}
