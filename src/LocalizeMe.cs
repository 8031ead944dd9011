/*
 * Fills the TextMeshProUGUI on this object once in Start, according to itemType, and writes every
 * text through Strings.SetText. The options are level or weekly titles, per-puzzle question, hint
 * and end texts, or texts looked up by customKey. The level and puzzle number come from
 * WeeklyManager during a weekly run and from GameManager otherwise.
 */
using UnityEngine;
using TMPro;

public class LocalizeMe : MonoBehaviour
{
    public enum ItemType
    {
        title,
        question,
        hint,
        endText,
        customWithLevel,
        custom,
        shopLoading,
        fontOnly,
        customWithOneSpecial
    }

    public ItemType itemType = ItemType.custom;

    public string customKey = string.Empty;
    public string specialText1 = string.Empty;

    private void Start()
    {
        // A non-negative WeeklyManager.currentLevel marks a weekly run. The puzzle is then the
        // weeklyPuzzles entry at that index, and the shown level is the index plus one, so index 0
        // displays as 1.
        bool _isWeekly = WeeklyManager.currentLevel >= 0;
        int _puzzleNumber = _isWeekly ? WeeklyManager.weeklyPuzzles[WeeklyManager.currentLevel] : GameManager.instance.currentLevelLocal;
        int _level = _isWeekly ? WeeklyManager.currentLevel + 1 : GameManager.instance.currentLevel;
        TextMeshProUGUI _text = GetComponent<TextMeshProUGUI>();

        if (itemType == ItemType.title)
        {
            if (!_isWeekly) Strings.SetText(_text, string.Format(Strings.cur["level_title"], _level));
            else Strings.SetText(_text, string.Format(Strings.cur["weekly_title"], _level));
        }
        else if (itemType == ItemType.question)
        {
            // Keys are built from the puzzle number, so puzzle 12 reads question_12.
            Strings.SetText(_text, Strings.cur["question_" + _puzzleNumber]);
        }
        else if (itemType == ItemType.hint)
        {
            Strings.SetText(_text, Strings.cur["hint_" + _puzzleNumber]);
        }
        else if (itemType == ItemType.endText)
        {
            Strings.SetText(_text, Strings.cur["endText_" + _puzzleNumber]);
        }
        else if (itemType == ItemType.customWithLevel)
        {
            // The text under customKey is a format string whose {0} is replaced by the puzzle number.
            Strings.SetText(_text, string.Format(Strings.cur[customKey], _puzzleNumber));
        }
        else if (itemType == ItemType.custom)
        {
            // Text is set only when the key exists, so an empty or unknown customKey leaves the
            // authored text in place.
            if (Strings.cur.ContainsKey(customKey))
                Strings.SetText(_text, Strings.cur[customKey]);
        }
        else if (itemType == ItemType.shopLoading)
        {

        }
        else if (itemType == ItemType.fontOnly)
        {
            // Passes the current text back through Strings.SetText, so the words stay as authored.
            Strings.SetText(_text, _text.text);
        }
        else if (itemType == ItemType.customWithOneSpecial)
        {
            if (Strings.cur.ContainsKey(customKey))
                Strings.SetText(_text, string.Format(Strings.cur[customKey], specialText1));
        }
    }
}
