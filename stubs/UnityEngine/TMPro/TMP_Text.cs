// Stand-in for TMPro.TMP_Text, TextMeshProUGUI, TextMeshPro and TMP_FontAsset (TextMesh Pro
// package): nothing is drawn; the text and its settings are kept and can be read back.
// SetText(format, numbers) formats like TextMesh Pro: {0}, {1}, {2} with an optional :N for N
// decimals.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512 }

    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264, TopFlush = 272, TopGeoAligned = 288,
        Left = 513, Center = 514, Right = 516, Justified = 520, Flush = 528, CenterGeoAligned = 544,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032, BottomFlush = 1040, BottomGeoAligned = 1056,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052, BaselineJustified = 2056, BaselineFlush = 2064, BaselineGeoAligned = 2080,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100, MidlineJustified = 4104, MidlineFlush = 4112, MidlineGeoAligned = 4128,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196, CaplineJustified = 8200, CaplineFlush = 8208, CaplineGeoAligned = 8224,
    }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

    public class TMP_FontAsset : UnityEngine.Object
    {
        public TMP_FontAsset() { }
        public Material material { get; set; }
        /// <summary>
        /// Always true here; TextMesh Pro checks the font asset's character table.
        /// </summary>
        public bool HasCharacter(char character) { return true; }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        protected string m_text = "";

        public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public FontStyles fontStyle { get; set; } = FontStyles.Normal;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public bool richText { get; set; } = true;
        public float lineSpacing { get; set; }
        public float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }

        // Estimates: each character half the font size wide, lines from '\n'.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in m_text.Split('\n')) if (line.Length > longest) longest = line.Length;
                return longest * fontSize * 0.5f;
            }
        }
        public virtual float preferredHeight { get { return m_text.Split('\n').Length * fontSize * 1.2f; } }
        public Vector2 GetPreferredValues() { return new Vector2(preferredWidth, preferredHeight); }
        public Vector2 GetPreferredValues(string text)
        {
            string old = m_text;
            m_text = text ?? "";
            try { return GetPreferredValues(); } finally { m_text = old; }
        }

        public void SetText(string text) { this.text = text; }
        public void SetText(string text, bool syncTextInputBox) { this.text = text; }
        public void SetText(StringBuilder text) { this.text = text?.ToString(); }
        public void SetText(string text, float arg0) { this.text = Format(text, arg0, 0, 0); }
        public void SetText(string text, float arg0, float arg1) { this.text = Format(text, arg0, arg1, 0); }
        public void SetText(string text, float arg0, float arg1, float arg2) { this.text = Format(text, arg0, arg1, arg2); }
        public void SetCharArray(char[] sourceText) { text = sourceText == null ? "" : new string(sourceText); }
        public void SetCharArray(char[] sourceText, int start, int length) { text = sourceText == null ? "" : new string(sourceText, start, length); }

        static string Format(string format, float a0, float a1, float a2)
        {
            if (format == null) return "";
            var sb = new StringBuilder();
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                int close = c == '{' ? format.IndexOf('}', i) : -1;
                if (close > i + 1 && format[i + 1] >= '0' && format[i + 1] <= '2')
                {
                    float v = format[i + 1] == '0' ? a0 : format[i + 1] == '1' ? a1 : a2;
                    string spec = format.Substring(i + 2, close - i - 2);
                    int decimals = 0;
                    if (spec.StartsWith(":") && int.TryParse(spec.Substring(1), out int d)) decimals = Math.Clamp(d, 0, 9);
                    sb.Append(v.ToString("F" + decimals, CultureInfo.InvariantCulture));
                    i = close;
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        public void ForceMeshUpdate() { }
        public void ForceMeshUpdate(bool ignoreActiveState, bool forceTextReparsing = false) { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }
}
