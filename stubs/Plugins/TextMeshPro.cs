// Replacement for TextMeshPro (namespace TMPro): text holders with text, color, font and style. The text
// layout is plain: textInfo holds one line per '\n'-separated part, and links are found in <link="id"> tags.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum FontStyles { Normal = 0, Bold = 1 }
    public enum TextAlignmentOptions { Left, Center, Right, Justified }

    public class TMP_FontAsset : Object { }

    public struct TMP_LineInfo
    {
        public int firstCharacterIndex;
        public int characterCount;
    }

    public struct TMP_LinkInfo
    {
        internal string id;
        public string GetLinkID() => id;
    }

    public class TMP_TextInfo
    {
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public class TMP_Text : MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set { _text = value ?? ""; ForceMeshUpdate(); } }
        public TMP_FontAsset font { get; set; }
        public FontStyles fontStyle { get; set; }
        public float fontSize { get; set; } = 36;
        public TextAlignmentOptions alignment { get; set; }
        public bool enableWordWrapping { get; set; } = true;
        public TMP_TextInfo textInfo { get; private set; } = new TMP_TextInfo();

        public void ForceMeshUpdate()
        {
            var lines = new List<TMP_LineInfo>();
            int start = 0;
            foreach (var part in _text.Split('\n'))
            {
                lines.Add(new TMP_LineInfo { firstCharacterIndex = start, characterCount = part.Length });
                start += part.Length + 1;
            }
            var links = new List<TMP_LinkInfo>();
            foreach (Match m in Regex.Matches(_text, "<link=\"?([^\">]*)\"?>")) links.Add(new TMP_LinkInfo { id = m.Groups[1].Value });
            textInfo = new TMP_TextInfo { lineInfo = lines.ToArray(), linkInfo = links.ToArray() };
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public static class TMP_TextUtilities
    {
        /// <summary>The text has no laid-out glyphs here: a click inside the text's rectangle hits its first link.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            if (text.textInfo.linkInfo.Length == 0) return -1;
            var corners = new Vector3[4];
            text.rectTransform.GetWorldCorners(corners);
            return new Rect(corners[0], corners[2] - corners[0]).Contains(position) ? 0 : -1;
        }
    }
}
