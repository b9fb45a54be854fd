// Stand-in for UnityEngine.UI.Text (Unity UI package): nothing is drawn; the text and its
// settings are kept and can be read back. preferredWidth/Height are estimates from the font size.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public float lineSpacing { get; set; } = 1f;
        public float pixelsPerUnit { get { return 1f; } }
        public override Texture mainTexture { get { return font != null && font.material != null ? font.material.mainTexture : base.mainTexture; } }

        // Estimates: each character half the font size wide, lines from '\n'.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in m_Text.Split('\n')) if (line.Length > longest) longest = line.Length;
                return longest * fontSize * 0.5f;
            }
        }
        public virtual float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * lineSpacing; } }
        public virtual float minWidth { get { return 0f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float flexibleHeight { get { return -1f; } }
    }
}
