/*
 * Holds the current language and its localized data: a string table and a level list, read as JSON
 * from streaming assets and reloaded whenever curLang is set. SetText is how text reaches a label:
 * it swaps in the language's bold or regular font and, for Arabic, reshapes the text line by line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public static class Strings
{
    public enum Language
    { 
        EN, TR, ES, PT, DE, FR, IT, RU, CNS, VN, CNT, KR, PL, JP, TH, HI, IN, MS, AR, CZ
    }

    private static GameManager.Language_Font_Dictionary fontsBold => GameManager.instance.fontsBold;
    private static GameManager.Language_Font_Dictionary fontsRegular => GameManager.instance.fontsregular;
    private static GameManager.Font_FontMaterial_Dictionary fontMaps => GameManager.instance.fontMaps;

    /// <summary>
    /// Lowercasing with the invariant culture keeps file names stable on any device culture; under
    /// Turkish rules IN would otherwise lower to a dotless ı.
    /// </summary>
    private static string CurStringFileName => $"strings_{curLang.ToString().ToLower(CultureInfo.InvariantCulture)}.json";
    private static string CurLevelFileName => $"levels_{curLang.ToString().ToLower(CultureInfo.InvariantCulture)}.json";

    /// <summary>
    /// The language chosen in this run, else the saved preference, else CNS.
    /// </summary>
    public static Language curLang
    {
        get
        {
            return _curLang ?? (Language)PlayerPrefs.GetInt("lang", (int)Language.CNS);
        }
        // Persists the choice and reloads both files, then rebuilds the level list and notifies
        // listeners, so handlers see the new data.
        set
        {
            _curLang = value;
            PlayerPrefs.SetInt("lang", (int)value);
            Init();
            GameManager.instance.InitLevelList();
            LanguageChangedEvent?.Invoke();
        }
    }
    
    public static List<int> levels = null;
    private static bool betterStreamingAssetsInited = false;

    private static Language? _curLang = null;
    public static UnityEvent LanguageChangedEvent = new UnityEvent();
    private static Dictionary<string, string> _cur = null;
    public static Dictionary<string, string> cur
    {
        get
        {
            // Loaded lazily on first use; if nothing was set this run, curLang comes from
            // PlayerPrefs.
            if (_cur == null)
                Init();
            return _cur;
        }
    }
    
    public static void SetText(TextMeshProUGUI textField, string text)
    {
        // A label counts as bold when its current font is among the bold fonts of any language.
        var fontAsset = fontsBold.ContainsValue(textField.font) ? fontsBold[curLang] : fontsRegular[curLang];
        // A mapped font replaces the language font and forces bold style; otherwise the language
        // font is assigned only if it differs.
        if (fontMaps.ContainsKey(fontAsset))
        {
            textField.font = fontMaps[fontAsset].font;
            textField.fontStyle = FontStyles.Bold;
        }
        else if(textField.font != fontAsset)
        {
            textField.font = fontAsset;
        }
        
        if(curLang == Language.AR)
        {
            FixArabText(textField, text);
            return;
        }
        
        textField.text = text;
    }

    public static void Init()
    {
        if (!betterStreamingAssetsInited)
        {
            BetterStreamingAssets.Initialize();   // a must before getting, reading or writing files
            betterStreamingAssetsInited = true;
        }

        _cur = JsonConvert.DeserializeObject<Dictionary<string, string>>(BetterStreamingAssets.ReadAllText(CurStringFileName));
        levels = JsonConvert.DeserializeObject<List<int>>(BetterStreamingAssets.ReadAllText(CurLevelFileName));
    }

    private static void FixArabText(TextMeshProUGUI textField, string text)
    {
        textField.text = text;
        textField.ForceMeshUpdate();
        var list = new List<string>();
        // TextMeshPro has wrapped the raw text. Each non-empty wrapped line is cut out and
        // reshaped on its own, which keeps those line breaks.
        for (var i = 0; i < textField.textInfo.lineInfo.Length; i++)
        {
            if(textField.textInfo.lineInfo[i].characterCount == 0) continue;
            var line = textField.text.Substring(textField.textInfo.lineInfo[i].firstCharacterIndex, textField.textInfo.lineInfo[i].characterCount);
            var fixedLine = ArabicFixerTool.FixLine(line);
            list.Add(fixedLine);
        }
        
        // Wrapping is turned off so the reshaped lines are not wrapped again; every line, the last
        // included, ends with a newline.
        textField.enableWordWrapping = false;
        textField.text = string.Empty;
        foreach (var line in list)
        {
            textField.text += line +"\n";
        }
    }
}

public class StringEvent : UnityEvent<string>
{
    
}
